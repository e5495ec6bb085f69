using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's frame loop is one static loop, so tests take turns with it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScriptTests
{
    private static void RunFrames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.RunFrame(1f / 60f);
        }
    }

    private static textBoxSilver NewTextBox()
    {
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
        Engine.RunFrame(1f / 60f);
        Assert.Equal("Co", box.boxText.text);
        RunFrames(4);
        Assert.Equal(0, finished);
        RunFrames(1);
        Assert.Equal("Coffee okay?", box.boxText.text);
        Assert.Equal(1, finished);
        RunFrames(10);
        Assert.Equal(1, finished);

        box.receiveText("Sure.", false);
        RunFrames(10);
        Assert.Equal("Coffee okay?\nSure.", box.boxText.text);
        box.receiveText("Yeah.", true);
        RunFrames(10);
        Assert.Equal("Yeah.", box.boxText.text);
        Assert.Equal(3, finished);
    }

    [Fact]
    public void WipeClearsTheBoxOnceItsTimeHasPassedButNeverALineStartedAfterIt()
    {
        textBoxSilver box = NewTextBox();
        box.receiveText("Coffee okay?", true);
        RunFrames(10);

        box.wipe(0.1f);
        RunFrames(5);
        Assert.Equal("Coffee okay?", box.boxText.text);
        RunFrames(2);
        Assert.Equal("", box.boxText.text);

        box.receiveText("Sure.", true);
        RunFrames(10);
        box.wipe(0.1f);
        box.receiveText("Yeah.", false);
        RunFrames(10);
        Assert.Equal("Yeah.", box.boxText.text);
    }

    [Fact]
    public void RoomTurnsOnlyWhileAFlagIsSetLeftAndRightOppositeUpAboutX()
    {
        Engine.Clear();
        GameObject room = new GameObject("room");
        roomRotate rotate = room.AddComponent<roomRotate>();
        RunFrames(60);
        Assert.Equal(1f, room.transform.rotation.w);

        rotate.rotateleft = true;
        RunFrames(60);
        Quaternion left = room.transform.rotation;
        Assert.True(left.y > 0f && left.x == 0f);

        rotate.rotateleft = false;
        rotate.rotateright = true;
        RunFrames(120);
        Assert.Equal(-left.y, room.transform.rotation.y, 4);

        rotate.rotateright = false;
        rotate.rotateup = true;
        room.transform.rotation = Quaternion.identity;
        RunFrames(60);
        Assert.True(room.transform.rotation.x > 0f && room.transform.rotation.y == 0f);
    }
}
