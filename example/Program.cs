using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does what the Unity engine does for the scene: builds its objects, runs the frames, clicks
/// Play on the title screen and passes on the player's presses. Art stays blank.
/// </summary>
public static class Program
{
    public const float FrameTime = 1f / 60f;

    public static int Main()
    {
        screencontroller scene = BuildScene();
        // Start runs on the first frame, and PlayGame needs what it sets up.
        Engine.RunFrame(FrameTime);
        Console.WriteLine("Redout / Blueout / Greenout. Press Enter to Play.");
        if (Console.ReadLine() == null)
        {
            return 0;
        }

        scene.PlayGame();
        if (Play(scene, () => Console.ReadLine() != null))
        {
            Console.WriteLine();
            Console.WriteLine(scene.yotsuyama.GetComponent<SpriteRenderer>().sprite.name);
        }
        return 0;
    }

    /// <summary>
    /// Runs frames and writes what the text box shows as it is written. Each time a line is
    /// finished, next is asked whether to go on; true presses Return for the next frame. Returns
    /// true when the scene has run to its end, false when next said stop.
    /// </summary>
    public static bool Play(screencontroller scene, Func<bool> next)
    {
        Text text = scene.textBoxObj.GetComponent<Text>();
        bool finished = false;
        scene.textBoxObj.GetComponent<textBoxSilver>().TextFinished += () => finished = true;
        string shown = "";
        KeyCode[] presses = new KeyCode[0];

        while (Engine.RunFrame(FrameTime, presses))
        {
            presses = new KeyCode[0];
            // A cleared box starts a new paragraph.
            if (!text.text.StartsWith(shown, StringComparison.Ordinal))
            {
                Console.WriteLine();
                Console.WriteLine();
                shown = "";
            }
            Console.Write(text.text.Substring(shown.Length));
            shown = text.text;

            if (finished)
            {
                finished = false;
                if (!next())
                {
                    return false;
                }
                presses = new[] { KeyCode.Return };
            }
        }
        return true;
    }

    /// <summary>
    /// Makes the scene's objects and fills screencontroller's public fields, as loading the scene
    /// does in Unity.
    /// </summary>
    public static screencontroller BuildScene()
    {
        Engine.Clear();
        GameObject self = new GameObject("screencontroller");
        self.AddComponent<AudioSource>();
        screencontroller scene = self.AddComponent<screencontroller>();
        Fill(scene);

        scene.titleJunk = new GameObject[] { new GameObject("title"), new GameObject("Play") };
        scene.borderMat = new Material();
        scene.credits = new Sprite { name = "credits" };

        GameObject rect = new GameObject("rect");
        rect.transform.parent = scene.textBoxObj.transform;
        scene.textBoxObj.AddComponent<silverRect>().rect = rect;
        scene.textBoxObj.AddComponent<textBoxSilver>().boxText = scene.textBoxObj.AddComponent<Text>();
        scene.textBoxObj.transform.localScale = new Vector3(0f, 0f, 0f);

        scene.sfx.AddComponent<AudioSource>();
        Fill(scene.sfx.AddComponent<SFX>());

        foreach (GameObject portrait in new[] { scene.porAka, scene.porAo, scene.porMidori, scene.porHatoba, scene.porKurumi, scene.porMiyu, scene.porRitsu, scene.porUnknown })
        {
            portrait.transform.localScale = new Vector3(0f, 0f, 0f);
            GameObject ping = new GameObject("PingController");
            ping.transform.parent = portrait.transform;
            ping.transform.localScale = new Vector3(0f, 0f, 0f);
            ping.AddComponent<SpriteRenderer>();
            ping.AddComponent<PingController>();
        }

        scene.room.AddComponent<roomRotate>();
        scene.lights.AddComponent<Light>();
        scene.yotsuyama.transform.localScale = new Vector3(0f, 0f, 0f);
        scene.maitai.transform.localScale = new Vector3(0f, 0f, 0f);
        foreach (GameObject faded in new[] { scene.yotsuyama, scene.black, scene.bgCover, scene.titleRedout, scene.titleBlueout, scene.titleGreenout })
        {
            faded.AddComponent<SpriteRenderer>();
        }

        scene.porLeft.transform.position = new Vector3(-5f, 0f, 10f);
        scene.porRight.transform.position = new Vector3(5f, 0f, 10f);
        scene.WipeTop.SetActive(false);
        scene.WipeBottom.SetActive(false);
        return scene;
    }

    // Gives each public GameObject field an object, and each AudioClip field a blank clip, named
    // after the field. The songs get AudioSources, as PlaySong plays them.
    private static void Fill(MonoBehaviour behaviour)
    {
        foreach (FieldInfo field in behaviour.GetType().GetFields())
        {
            if (field.FieldType == typeof(GameObject))
            {
                GameObject obj = new GameObject(field.Name);
                if (behaviour is SFX)
                {
                    obj.AddComponent<AudioSource>();
                }
                field.SetValue(behaviour, obj);
            }
            else if (field.FieldType == typeof(AudioClip))
            {
                field.SetValue(behaviour, new AudioClip { name = field.Name });
            }
        }
    }
}
