/*
 * Checks textBoxSilver and roomRotate on their own, each on a bare object, stepping frames with
 * SceneTests.RunFrames at 60 a second.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's frame loop is one static loop, so tests take turns with it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScriptTests
{
    private static textBoxSilver NewTextBox()
    {
        // Drops behaviours left by earlier tests, so only this box updates.
        Engine.Clear();
        GameObject obj = new GameObject("textBoxObj");
        textBoxSilver box = obj.AddComponent<textBoxSilver>();
        box.boxText = obj.AddComponent<Text>();
        return box;
    }

    [Fact]
    public void TextBoxTypesEachLineAndRaisesTextFinishedOnceAtItsEnd()
    {
        textBoxSilver box = NewTextBox();
        int finished = 0;
        box.TextFinished += () => finished++;

        box.receiveText("Coffee okay?", true);
        SceneTests.RunFrames(1);
        // Two characters a frame: twelve characters take six frames, so after five TextFinished
        // has not fired and the sixth raises it once.
        Assert.Equal("Co", box.boxText.text);
        SceneTests.RunFrames(4);
        Assert.Equal(0, finished);
        SceneTests.RunFrames(1);
        Assert.Equal("Coffee okay?", box.boxText.text);
        Assert.Equal(1, finished);
        SceneTests.RunFrames(10);
        Assert.Equal(1, finished);

        box.receiveText("Sure.", false);
        SceneTests.RunFrames(10);
        // A line received without wipe is added after a newline.
        Assert.Equal("Coffee okay?\nSure.", box.boxText.text);
        box.receiveText("Yeah.", true);
        SceneTests.RunFrames(10);
        Assert.Equal("Yeah.", box.boxText.text);
        Assert.Equal(3, finished);
    }

    [Fact]
    public void WipeClearsTheBoxOnceItsTimeHasPassedButNeverALineStartedAfterIt()
    {
        textBoxSilver box = NewTextBox();
        box.receiveText("Coffee okay?", true);
        SceneTests.RunFrames(10);

        box.wipe(0.1f);
        // Five frames leave about 0.017 of the 0.1 seconds; two more take it past zero whatever
        // the rounding on the sixth.
        SceneTests.RunFrames(5);
        Assert.Equal("Coffee okay?", box.boxText.text);
        SceneTests.RunFrames(2);
        Assert.Equal("", box.boxText.text);

        box.receiveText("Sure.", true);
        SceneTests.RunFrames(10);
        box.wipe(0.1f);
        // This line ends the pending wipe and clears the box first, so Yeah. is written alone with
        // no newline before it.
        box.receiveText("Yeah.", false);
        SceneTests.RunFrames(10);
        Assert.Equal("Yeah.", box.boxText.text);
    }

    [Fact]
    public void RoomTurnsOnlyWhileAFlagIsSetLeftAndRightOppositeUpAboutX()
    {
        Engine.Clear();
        GameObject room = new GameObject("room");
        roomRotate rotate = room.AddComponent<roomRotate>();
        SceneTests.RunFrames(60);
        Assert.Equal(1f, room.transform.rotation.w);

        rotate.rotateleft = true;
        // 60 frames at 10 degrees a second turn 10 degrees about y only.
        SceneTests.RunFrames(60);
        Quaternion left = room.transform.rotation;
        Assert.True(left.y > 0f && left.x == 0f);

        rotate.rotateleft = false;
        rotate.rotateright = true;
        SceneTests.RunFrames(120);
        // 120 frames the other way turn 20 degrees back, leaving -10, the mirror of the left turn.
        Assert.Equal(-left.y, room.transform.rotation.y, 4);

        rotate.rotateright = false;
        rotate.rotateup = true;
        room.transform.rotation = Quaternion.identity;
        SceneTests.RunFrames(60);
        Assert.True(room.transform.rotation.x > 0f && room.transform.rotation.y == 0f);
    }
}
