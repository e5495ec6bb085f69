/*
 * Plays the example scene frame by frame through Program.Play and Engine.RunFrame, pressing Return
 * as a player would, and checks what the scene leaves in its objects at chosen lines. Each test
 * gets a fresh scene, as xUnit makes a new instance per test and BuildScene clears the engine's
 * behaviours and coroutines. PlayTo stops on the very frame a line finishes, so a test can press
 * or assert at that point.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test builds the example's scene and plays it through the frame loop, pressing as a player
/// does.
/// </summary>
public class SceneTests
{
    private readonly screencontroller scene = Program.BuildScene();
    private readonly Text text;
    private readonly Transform rect;

    public SceneTests()
    {
        text = scene.textBoxObj.GetComponent<Text>();
        rect = scene.textBoxObj.GetComponent<silverRect>().rect.transform;
    }

    private void ClickPlay()
    {
        // Start runs on this first frame, and PlayGame is called only after it, as in Main.
        Engine.RunFrame(Program.FrameTime);
        scene.PlayGame();
    }

    // Plays on, pressing after each finished line, and stops once line is finished.
    private void PlayTo(string line)
    {
        // next is asked only when a line finishes, and text.text is the whole box, so line must
        // match everything shown; Play returns false only if next stopped it, so the assert fails
        // if the scene ends without reaching line.
        Assert.False(Program.Play(scene, () => text.text != line));
    }

    // The presses are down in the first frame only.
    internal static void RunFrames(int count, params KeyCode[] presses)
    {
        // RunFrame clears Input.down after each frame, so the later frames run with nothing
        // pressed.
        Engine.RunFrame(Program.FrameTime, presses);
        for (int i = 1; i < count; i++)
        {
            Engine.RunFrame(Program.FrameTime);
        }
    }

    [Fact]
    public void PlayHidesTheTitleAndRedoutOpensWithHatobasFirstLine()
    {
        ClickPlay();
        PlayTo("Sorry, Akama, making you come out here like this.");

        Assert.All(scene.titleJunk, junk => Assert.False(junk.activeInHierarchy));
        Assert.Equal(Color.red, scene.lights.GetComponent<Light>().color);
        Assert.Equal(Color.red, scene.borderMat.color);
        Assert.True(scene.room.GetComponent<roomRotate>().rotateleft);
        Assert.Equal(new Vector3(1f, 0.221875f, 1f), rect.localScale);
        Assert.Equal(new Vector3(0.58f, 0.52f, 1f), scene.porHatoba.transform.localScale);
        Transform ping = scene.porHatoba.transform.Cast<Transform>().Single();
        Assert.Equal(new Vector3(1f, 1f, 1f), ping.localScale);
        Assert.Equal(0f, ping.GetComponent<SpriteRenderer>().color.a);
    }

    [Fact]
    public void APressWhileALineIsWrittenIsIgnoredAndOneAfterItBringsTheNextLine()
    {
        ClickPlay();
        PlayTo("Sorry, Akama, making you come out here like this.");
        string next = "If the boss calls, I'm there. But what's with this hotel?";

        // PlayTo left the first line just finished, so this press is taken and the next line
        // starts.
        Engine.RunFrame(Program.FrameTime, KeyCode.Return);
        // The old text may stay until the box is cleared; a non-empty prefix of next means the new
        // line has started typing.
        while (text.text == "" || !next.StartsWith(text.text))
        {
            Engine.RunFrame(Program.FrameTime);
        }
        // This press lands while the line is still typing and must change nothing: 180 frames are
        // three seconds, long enough to finish, and the box must then hold exactly next.
        RunFrames(180, KeyCode.Return);
        Assert.Equal(next, text.text);

        RunFrames(180, KeyCode.Return);
        Assert.StartsWith("It's a bit out of the way, yeah.", text.text);
    }

    [Fact]
    public void PressingAfterEachLinePlaysRedoutBlueoutAndGreenoutToTheCredits()
    {
        ClickPlay();
        List<Color> lights = new List<Color>();
        string last = null;

        Assert.True(Program.Play(scene, () =>
        {
            lights.Add(scene.lights.GetComponent<Light>().color);
            last = text.text;
            return true;
        }));

        // Distinct keeps first-seen order, so this checks the order the colours appear in as well
        // as that no other colour appears.
        Assert.Equal(new[] { Color.red, Color.blue, Color.green, Color.white }, lights.Distinct());
        Assert.Equal("Kamui Uehara is waiting.", last);
        Assert.Equal("credits", scene.yotsuyama.GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void AShortLineGetsOneLineOfHeightAndAWidthFromItsLength()
    {
        ClickPlay();
        Dictionary<string, Vector3> sizes = new Dictionary<string, Vector3>();

        Program.Play(scene, () =>
        {
            sizes[text.text] = rect.localScale;
            return text.text != "Sure.";
        });

        Assert.Equal(0.476f, sizes["Coffee okay?"].x, 5);
        Assert.Equal(0.238f, sizes["Sure."].x, 5);
        Assert.Equal(0.079875f, sizes["Sure."].y, 5);
    }

    [Fact]
    public void SongWindPlaysAtFullVolumeOthersAtThreeQuartersAndStopFadesOutOverTwoSeconds()
    {
        SFX sound = scene.sfx.GetComponent<SFX>();
        AudioSource wind = sound.songWind.GetComponent<AudioSource>();
        AudioSource lounge = sound.songLounge.GetComponent<AudioSource>();
        scene.StopSong(sound.songWind);
        RunFrames(120);

        scene.PlaySong(sound.songWind);
        scene.PlaySong(sound.songLounge);
        RunFrames(1);
        Assert.Equal(1f, wind.volume);
        Assert.Equal(0.75f, lounge.volume);

        scene.StopSong(sound.songLounge);
        RunFrames(60);
        // 60 frames are one second of the two-second linear fade from 0.75, leaving half, 0.375.
        Assert.Equal(0.375f, lounge.volume, 0.01f);
        // 121 frames in all are one more than two seconds, so rounding in the summed frame times
        // cannot leave the fade short; the fade only lowers the volume, and the source still
        // plays.
        RunFrames(61);
        Assert.Equal(0f, lounge.volume);
        Assert.True(lounge.isPlaying);
    }

    [Fact]
    public void AfterASceneWipeItsPanelsStandWhereTheyStartedWithOnlyTheSidesShown()
    {
        GameObject[] panels = { scene.WipeLeft, scene.WipeRight, scene.WipeTop, scene.WipeBottom };
        Vector3[] start = panels.Select(panel => panel.transform.localPosition).ToArray();
        ClickPlay();

        PlayTo("Damn, that was fast... what's with this smell?  Let's take a sip... disgusting!");

        Assert.Equal(start, panels.Select(panel => panel.transform.localPosition));
        Assert.Equal(new[] { true, true, false, false }, panels.Select(panel => panel.activeInHierarchy));
    }
}
