/*
 * Runs a scripted three-part story scene in Unity, from hiding the title objects to showing a
 * final credits image. PlayGame starts Redout, which at its end starts Blueout, which at its end
 * starts Greenout; each part recolours the light and the border material, changes the room's
 * rotation flags and then plays its dialogue. Each dialogue line goes through showText, which
 * hands the text to the textBoxSilver component and then holds the coroutine until TextFinished
 * has set inputOK and the player presses space, Return or the left mouse button. Portraits, the
 * text box, the props and the wipe panels are animated with iTween, and songs are started with
 * PlaySong and faded out with StopSong.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the whole story in one MonoBehaviour. Scene objects are public fields assigned in the
/// Inspector, and the components it calls into are looked up once in Start.
/// </summary>
public class screencontroller : MonoBehaviour
{
    /// <summary>
    /// Carries both the textBoxSilver and silverRect components. Its localScale is tweened between
    /// 0 and 1 to open and close the dialogue box, and its world position is set by showTextBox.
    /// </summary>
    public GameObject textBoxObj;
    /// <summary>
    /// Character portraits. showPor grows a portrait to (0.58, 0.52, 1), and hideTextBox shrinks
    /// any portrait whose x scale is not 0 back to 0. Several scenes first copy porLeft's or
    /// porRight's position onto a portrait before showing it.
    /// </summary>
    public GameObject porAka;
    public GameObject porAo;
    public GameObject porMidori;
    public GameObject porHatoba;
    public GameObject porKurumi;
    public GameObject porMiyu;
    public GameObject porRitsu;
    /// <summary>
    /// Shown in Greenout for one speaker's lines before porKurumi takes over.
    /// </summary>
    public GameObject porUnknown;
    /// <summary>
    /// One title card per part. Each card is activated when its part begins and faded to alpha 0
    /// over three seconds, but it is never deactivated.
    /// </summary>
    public GameObject titleRedout;
    public GameObject titleBlueout;
    public GameObject titleGreenout;
    /// <summary>
    /// Prop that is scaled from 0 to 1 and back during the elevator scene. At the very end it is
    /// reused to show the credits sprite.
    /// </summary>
    public GameObject yotsuyama;
    /// <summary>
    /// Prop that is grown while the drink is described in Greenout and shrunk again afterwards.
    /// </summary>
    public GameObject maitai;
    /// <summary>
    /// Shared material whose colour is set to red, blue and then green as each part begins.
    /// </summary>
    public Material borderMat;
    /// <summary>
    /// Backgrounds for the three parts. Each part turns its own background on and the previous one
    /// off, and the ending of Greenout turns greenBG off.
    /// </summary>
    public GameObject redBG;
    public GameObject blueBG;
    public GameObject greenBG;
    /// <summary>
    /// black and bgCover are full-screen covers. Each part activates them, fades them to alpha 0,
    /// deactivates them and then requests a fade back to alpha 1.
    /// </summary>
    public GameObject black;
    public GameObject bgCover;
    /// <summary>
    /// Needs a roomRotate component. Its rotateleft, rotateright and rotateup flags are switched
    /// per part, and Greenout also resets the room's rotation to this object's rotation.
    /// </summary>
    public GameObject room;
    /// <summary>
    /// Needs a Light component. Its colour follows the current part and is set to white at the
    /// ending.
    /// </summary>
    public GameObject lights;
    /// <summary>
    /// Objects hidden by PlayGame before the story starts.
    /// </summary>
    public GameObject[] titleJunk;
    /// <summary>
    /// Only the positions of these two objects are read; they serve as placement targets for
    /// portraits.
    /// </summary>
    public GameObject porRight;
    public GameObject porLeft;
    /// <summary>
    /// Panels used by SceneWipe. The left and right panels slide first, then the top and bottom
    /// panels take over, and all four are put back at their recorded positions afterwards.
    /// </summary>
    public GameObject WipeRight;
    public GameObject WipeLeft;
    public GameObject WipeTop;
    public GameObject WipeBottom;
    /// <summary>
    /// Replaces the yotsuyama sprite in the final step of Greenout.
    /// </summary>
    public Sprite credits;
    /// <summary>
    /// Looked up from textBoxObj in Start. It receives text through receiveText, is cleared through
    /// wipe, and raises TextFinished.
    /// </summary>
    private textBoxSilver textBox;
    /// <summary>
    /// SFX component on the sfx object. Its fields supply both the one-shot clips and the song
    /// GameObjects that are passed to PlaySong and StopSong.
    /// </summary>
    private SFX sound;
    /// <summary>
    /// AudioSource on the sfx object. Every PlayOneShot call goes through it, so effects can
    /// overlap each other and the songs.
    /// </summary>
    private AudioSource source;
    private AudioSource audioSource;
    public GameObject sfx;
    /// <summary>
    /// Set to true by waitForKeyPress and set back to false by Update. The coroutine looping on it
    /// resumes on the first frame after it turns false.
    /// </summary>
    private bool waiting = false;
    /// <summary>
    /// Set to true only by OnTextFinished and cleared by the first accepted press. As a result, one
    /// press advances at most one line, and presses made before the text finishes are dropped
    /// rather than remembered.
    /// </summary>
    private bool inputOK = false;
    private Vector3 portraitScale = new Vector3(0.58f,0.52f,0.6f);
    /// <summary>
    /// Filled in Start. hideTextBox walks this array to shrink every portrait that is still
    /// showing.
    /// </summary>
    private GameObject[] portraits;

    // Use this for initialization
    void Start()
    {
        // Both lookups use the sfx object, so that object needs an AudioSource and an SFX
        // component.
        source = sfx.GetComponent<AudioSource>();
        sound = sfx.GetComponent<SFX>();
        // hideTextBox only iterates this array, so the order of entries does not affect behaviour.
        // It reads each entry's transform, so all eight fields must be assigned.
        portraits = new GameObject[8] {porAka, porAo, porMidori, porKurumi, porMiyu, porRitsu, porUnknown, porHatoba };
        audioSource = gameObject.GetComponent<AudioSource>();

        // This subscription is the only code path that sets inputOK. Without it, Update never
        // clears waiting and the first showText never returns.
        textBox = textBoxObj.GetComponent<textBoxSilver>() as textBoxSilver;
        textBox.TextFinished += OnTextFinished;
    }

    // Update is called once per frame
    void Update()
    {
        // Any of the three inputs counts as one press. GetKeyDown and GetMouseButtonDown are true
        // only on the frame the press begins, so holding a key advances a single line.
        if (Input.GetKeyDown("space") || Input.GetKeyDown(KeyCode.Return) || Input.GetMouseButtonDown(0))
        {
            // Both flags are cleared together, so the next line needs a new TextFinished before
            // another press is accepted.
            if (inputOK)
            {
                waiting = false;
                inputOK = false;
            }
        }
    }

    /// <summary>
    /// Handler for the text box's TextFinished event. It only arms input; the line advances when
    /// the player presses.
    /// </summary>
    private void OnTextFinished()
    {
        inputOK = true;
    }

    /// <summary>
    /// Public entry point of the story. It hides every titleJunk object and then starts the scene
    /// chain. Calling it again would start a second chain alongside the first.
    /// </summary>
    public void PlayGame()
    {
        foreach(GameObject junk in titleJunk)
        {
            junk.SetActive(false);
        }

        StartCoroutine(PlayScene());
    }

    /// <summary>
    /// Starts Redout as its own coroutine without waiting for it. WaitForSeconds(0) still suspends
    /// until a later frame, so PlayScene yields once and then ends while Redout keeps running.
    /// </summary>
    private IEnumerator PlayScene()
    {
        StartCoroutine(Redout());

        yield return new WaitForSeconds(0);
    }
    /// <summary>
    /// Shows one line and does not return until the player has advanced it. The 0.1 second delay
    /// comes first, so a new line starts a moment after the press that ended the previous one. The
    /// text and the wipe flag go unchanged to receiveText.
    /// </summary>
    private IEnumerator showText(string text, bool wipe)
    {
        yield return new WaitForSeconds(0.1f);
        textBox.receiveText(text, wipe);
        // Yielding the nested enumerator makes this coroutine resume only after waitForKeyPress
        // sees waiting become false.
        yield return waitForKeyPress();
    }

    /// <summary>
    /// Derives the box size from the character count of text and passes it to silverRect.applySize
    /// as (height, width). Texts of 28 characters or fewer get a single line whose width grows with
    /// length. Longer texts get width 1 and a height from a word-wrap estimate.
    /// </summary>
    private void setSize(string text)
    {
        float heightBB = 0.034f;
        float widthBB = 0.071f;
        int length = text.Length;
        int count = 1;
        float width;
        float height;

        // Example of the short branch: a 20-character text gives width 20 × 0.034 + 0.068 = 0.748
        // and height 0.071 + 0.071/8 ≈ 0.0799.
        if (length > 28)
        {
            count = length / 28;
            width = 1;
            // width is fixed at 1 on this branch, so maxLength works out to 30 characters per
            // line.
            float wordsPerLine = 30 * width;
            wordsPerLine = Mathf.Floor(wordsPerLine);
            int maxLength= (int) wordsPerLine;
            int charCount = 1;
            int breaks = 1;
            // Split() with no arguments breaks on whitespace. Spaces therefore never count toward
            // a line's length, and any empty entries add nothing.
            string[] words = text.Split();

            foreach(string word in words)
            {
                // A word that would reach maxLength starts a new line. With three 12-letter words:
                // 1 + 12 = 13 and 13 + 12 = 25 stay on the first line, while 25 + 12 = 37 ≥ 30
                // resets the count to 1, makes breaks 2, and then leaves charCount at 13.
                if(charCount + word.Length >= maxLength)
                {
                    charCount = 1;
                    breaks += 1;
                }

                // Adds one per character, which gives the same total as adding word.Length.
                foreach(char c in word)
                {
                    charCount += 1;
                }
            }

            // The height allows one more line than breaks, plus an eighth of a line as margin.
            // With breaks = 2 the height is 3 × 0.071 + 0.0089 ≈ 0.222. Because breaks starts at
            // 1, a long text that fits on one estimated line still gets two lines of height.
            height = (breaks + 1) * widthBB+(widthBB/8);
            
        }

        else
        {
            width = (length * heightBB) + (heightBB * 2);
            height = widthBB + (widthBB/8);
        }
 
        // Only the size is set here; showTextBox handles position and scale.
        textBoxObj.GetComponent<silverRect>().applySize(height, width);
    }

    /// <summary>
    /// Yields one frame at a time until Update clears waiting. Nothing else ends the loop, so the
    /// caller stays suspended until TextFinished has fired and a press has followed.
    /// </summary>
    private IEnumerator waitForKeyPress()
    {

        waiting = true;
        while (waiting)
        {
            // yield return null resumes on the next frame, so the flag is checked once per frame.
            yield return null;
        }
    }

    private void applySize(float height, float width)
    {

        textBoxObj.GetComponent<silverRect>().applySize(height, width);
    }

    /// <summary>
    /// Sizes the box from text, moves it to pos in world space and grows it to scale 1 over half a
    /// second. It shows no text itself; callers follow it with showText. The string here therefore
    /// only sets the size and can differ from the lines that are then shown.
    /// </summary>
    private IEnumerator showTextBox(Vector3 pos, string text)
    {
        setSize(text);
        textBoxObj.transform.position = pos;
        iTween.ScaleTo(textBoxObj, new Vector3(1f, 1f, 1f), 0.5f);
        // Waits the same half second as the tween, so the first line starts once the box is fully
        // open.
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Clears the text with a 0.1 second wipe, shrinks every portrait whose x scale is not already
    /// 0, and shrinks the box, waiting 0.3 seconds for those tweens. Each portrait therefore starts
    /// from scale 0 the next time showPor grows it.
    /// </summary>
    private IEnumerator hideTextBox()
    {
        textBox.wipe(0.1f);

        foreach(GameObject por in portraits)
        {
            // Checking x alone skips portraits that are already hidden. A portrait that is partway
            // through a shrink still has a nonzero x and receives a fresh tween.
            if(por.transform.localScale.x != 0)
            {
                iTween.ScaleTo(por, new Vector3(0f, 0f, 0f), 0.3f);
            }
        }

        iTween.ScaleTo(textBoxObj, new Vector3(0f, 0f, 0f), 0.3f);
        yield return new WaitForSeconds(0.3f);
    }

    /// <summary>
    /// Shows one line in its own box. The steps are: size and open the box at pos, show the line
    /// and wait for a press, wipe, then hide the box and any shown portrait. hideTextBox wipes
    /// again, so the text is cleared twice.
    /// </summary>
    private IEnumerator quickText(Vector3 pos, string s, bool wipe)
    {
        // Sizing uses the same string that is shown, so single-line exchanges get a box fitted to
        // that line.
        yield return showTextBox(pos, s);
        yield return showText(s, wipe);
        textBox.wipe(0.1f);
        yield return hideTextBox();
    }

    //COROUTINE HELPERS

    private void Ping(GameObject obj)
    {
        // Looks only at the direct children of obj and calls ping on every child whose name is
        // exactly PingController. Grandchildren are not searched.
        foreach (Transform child in obj.transform)
        {
            if (child.name == "PingController")
            {
                child.GetComponent<PingController>().ping();
            }
        }
    }

    /// <summary>
    /// Waits one frame, then, if obj is assigned, grows it to (0.58, 0.52, 1) over half a second
    /// and starts the ping in a separate coroutine. It does not wait for the grow, so the caller's
    /// quickText opens its box while the portrait is still scaling.
    /// </summary>
    private IEnumerator showPor(GameObject obj)
    {
        yield return new WaitForSeconds(0);

        if (obj != null)
        {
            iTween.ScaleTo(obj, new Vector3(0.58f, 0.52f, 1f), 0.5f);
            StartCoroutine(pingHelper(obj));
        }
    }

    /// <summary>
    /// Runs Ping one frame after showPor starts it, as a coroutine of its own.
    /// </summary>
    private IEnumerator pingHelper(GameObject obj)
    {
        yield return new WaitForSeconds(0);
        Ping(obj);
    }

    /// <summary>
    /// Transition lasting about four seconds. The left and right panels slide horizontally, the top
    /// and bottom panels then slide vertically, and finally all four are returned to where they
    /// started. Callers that yield on it resume only after this reset.
    /// </summary>
    private IEnumerator SceneWipe()
    {
        yield return new WaitForSeconds(0);
        // Positions are recorded before any tween so that the reset can restore them. This lets
        // the same panels serve every wipe.
        Vector3 rightStart = WipeRight.transform.localPosition;
        Vector3 leftStart = WipeLeft.transform.localPosition;
        Vector3 topStart = WipeTop.transform.localPosition;
        Vector3 bottomStart = WipeBottom.transform.localPosition;

        source.PlayOneShot(sound.scene, 0.8f);
        // In the iTween hash, x is the destination coordinate, time is in seconds, and a linear
        // ease keeps the speed constant over the two seconds.
        iTween.MoveTo(WipeRight, iTween.Hash("x", 8, "easetype", iTween.EaseType.linear, "time", 2));
        iTween.MoveTo(WipeLeft, iTween.Hash("x", -8, "easetype", iTween.EaseType.linear, "time", 2));

        yield return new WaitForSeconds(2.0f);

        // The top and bottom panels take over from the side panels. The Stop calls cancel any side
        // tween still running before those panels are hidden.
        WipeTop.SetActive(true);
        WipeBottom.SetActive(true);
        iTween.Stop(WipeLeft);
        iTween.Stop(WipeRight);
        WipeLeft.SetActive(false);
        WipeRight.SetActive(false);
        // Top goes to y -30 and bottom to y 30, each over two seconds.
        iTween.MoveTo(WipeTop, iTween.Hash("y", -30, "easetype", iTween.EaseType.linear, "time", 2));
        iTween.MoveTo(WipeBottom, iTween.Hash("y", 30, "easetype", iTween.EaseType.linear, "time", 2));

        yield return new WaitForSeconds(2.0f);
        // Stop the vertical tweens, re-enable the side panels, restore all four positions, then
        // hide top and bottom. This leaves the side panels active and the top and bottom panels
        // inactive for the next wipe.
        iTween.Stop(WipeTop);
        iTween.Stop(WipeBottom);
        WipeLeft.SetActive(true);
        WipeRight.SetActive(true);
        WipeLeft.transform.localPosition = leftStart;
        WipeRight.transform.localPosition = rightStart;
        WipeTop.transform.localPosition = topStart;
        WipeBottom.transform.localPosition = bottomStart;
        WipeTop.SetActive(false);
        WipeBottom.SetActive(false);

    }

    /// <summary>
    /// Sets the song object's volume immediately (time 0) and starts its AudioSource. The song
    /// object needs an AudioSource. songWind plays at 1.0 and every other song at 0.75. Play
    /// restarts a clip from its beginning, so a song used twice starts over.
    /// </summary>
    public void PlaySong(GameObject song)
    {
        float percentage = 0.75f;

        // Matched by GameObject name, so renaming that object would drop it to 0.75 like the other
        // songs.
        if(song.name.Equals("songWind"))
        {
            percentage = 1.0f;
        }

        iTween.AudioTo(song, iTween.Hash("volume", percentage, "time", 0, "easetype", "linear"));
        song.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Fades the song to volume 0 over two seconds. The AudioSource is not stopped, so it keeps
    /// playing silently.
    /// </summary>
    public void StopSong(GameObject song)
    {
        iTween.AudioTo(song, iTween.Hash("volume", 0, "time", 2, "easetype", "linear"));
    }

    //COROUTINES

    IEnumerator Redout()
    {
        // First part. Before any dialogue, the covers, the red background and the red title come
        // on, the room starts rotating left, and both the light and the border material turn red.
        black.SetActive(true);
        bgCover.SetActive(true);
        redBG.SetActive(true);
        titleRedout.SetActive(true);
        // scenarioEnter at volume 0.9 opens each of the three parts.
        source.PlayOneShot(sound.scenarioEnter, 0.9f);
        room.GetComponent<roomRotate>().rotateleft = true;
        lights.GetComponent<Light>().color = Color.red;
        borderMat.color = Color.red;



        // The title holds for three seconds, then the covers and the title fade out together over
        // three more.
        yield return new WaitForSeconds(3.0f);
        iTween.FadeTo(black, 0, 3f);
        iTween.FadeTo(bgCover, 0, 3f);
        iTween.FadeTo(titleRedout, 0, 3f);
        yield return new WaitForSeconds(3.0f);
        // The covers stop drawing once deactivated. The fades back to 1 are requested right after,
        // while the covers are inactive.
        black.SetActive(false);
        bgCover.SetActive(false);
        iTween.FadeTo(black, 1, 3f);
        iTween.FadeTo(bgCover, 1, 3f);
        PlaySong(sound.songFinding);
        // Each speaker change follows the same pattern: showPor for the speaker, then quickText at
        // (0, 0, 10). The hideTextBox inside quickText shrinks that portrait before the next one
        // grows.
        yield return showPor(porHatoba);
        yield return quickText(new Vector3(0, 0, 10), "Sorry, Akama, making you come out here like this.", true);
        yield return showPor(porAka);
        yield return quickText(new Vector3(0, 0, 10), "If the boss calls, I'm there. But what's with this hotel?", true);
        yield return showPor(porHatoba);
        yield return quickText(new Vector3(0, 0, 10), "It's a bit out of the way, yeah. But it's nice, right? Gives you a break from the city.", true);
        yield return showPor(porAka);
        yield return quickText(new Vector3(0, 0, 10), "Yeah. Always feels like everything in the 25th ward's out to get you. The town, the people, the shops...", true);
        yield return showPor(porHatoba);
        yield return quickText(new Vector3(0, 0, 10), "I'm a farmboy at heart. The city exhausts me.", true);
        yield return showPor(porAka);
        yield return quickText(new Vector3(0, 0, 10), "Yeah, I can feel my heart starting to sour in that jumble of aluminum and metal.", true);
        yield return showPor(porHatoba);
        yield return quickText(new Vector3(0, 0, 10), "Coffee okay?", true);
        yield return showPor(porAka);
        yield return quickText(new Vector3(0, 0, 10), "Sure.", true);
        yield return showPor(porHatoba);
        // The barista's line comes next without a showPor before it, so it appears with no
        // portrait.
        yield return quickText(new Vector3(0, 0, 10), "One coffee, please!", true);
        //barista
        yield return quickText(new Vector3(0, 0, 10), "One coffee, coming right up! Will that be all?", true);
        yield return showPor(porHatoba);
        yield return quickText(new Vector3(0, 0, 10), "Yeah, thanks.", true);
        // The two-second fade overlaps the start of SceneWipe, which plays its own sound.
        StopSong(sound.songFinding);

        yield return SceneWipe();

        // Gives a two-second gap between the end of the wipe and the next song and portrait.
        yield return new WaitForSeconds(2.0f);

        // From here the lounge dialogue repeats the showPor and quickText pattern. Lines over 28
        // characters get a taller box from the wrap estimate in setSize.
        PlaySong(sound.songLounge);
        yield return showPor(porAka);
        yield return quickText(new Vector3(0, 0, 10), "Damn, that was fast... what's with this smell?  Let's take a sip... disgusting!", true);
        yield return showPor(porHatoba);
        yield return quickText(new Vector3(0, 0, 10), "Isn't it the best? The awful taste makes me feel kinda nostalgic.", true);
        yield return showPor(porAka);
        yield return quickText(new Vector3(0, 0, 10), "This tastes like it's been boiled.", true);
        yield return showPor(porHatoba);
        yield return quickText(new Vector3(0, 0, 10), "All coffee is boiled these days. It's easier to drink if you mask the taste with a ton of milk and sugar.", true);
        yield return showPor(porAka);
        yield return quickText(new Vector3(0, 0, 10), "There's no such thing as easy to drink bad coffee. All bad coffee is hard to drink.", true);
        yield return showPor(porHatoba);
        yield return quickText(new Vector3(0, 0, 10), "Yeah, even convenience store coffee is better than this.", true);
        yield return showPor(porAka);
        yield return quickText(new Vector3(0, 0, 10), "But convenience store coffee is so tasteless that my brain doesn't recognize it.", true);
        yield return showPor(porHatoba);
        // This is the longest line in the lounge talk. At 150 or more characters, setSize's wrap
        // estimate gives it several lines of height at width 1.
        yield return quickText(new Vector3(0, 0, 10), "You see, with a decent amount of milk and 2 tablespoons of sugar, you can erase all the sourness and bring out the rich bitterness of this coffee. Its unique non-roast stimulates your throat. ", true);
        yield return showPor(porAka);
        yield return quickText(new Vector3(0, 0, 10), "I can feel my brain's wheels spinning.", true);
        yield return showPor(porHatoba);
        yield return quickText(new Vector3(0, 0, 10), "There you go... just pour in a bit of milk, add 2 tablespoons of sugar... maybe a bit more...", true);
        yield return showPor(porAka);
        yield return quickText(new Vector3(0, 0, 10), "Boss, are you insane?!", true);
        yield return showPor(porHatoba);
        yield return quickText(new Vector3(0, 0, 10), "If you add enough, it kinda tastes like affogato. ", true);
        yield return showPor(porAka);
        yield return quickText(new Vector3(0, 0, 10), "Affogato? The Italian dessert, affogato?", true);
        yield return showPor(porHatoba);
        yield return quickText(new Vector3(0, 0, 10), "Ever had it before?", true);
        yield return showPor(porAka);
        yield return quickText(new Vector3(0, 0, 10), "No, I haven't... I'm not sure I'd like it. ", true);
        yield return showPor(porHatoba);
        yield return quickText(new Vector3(0, 0, 10), "Akama... to tell you the truth, I've never had an affogato either. I am devoid of an affogato experience. But... I imagine this is what an affogato tastes like.", true);
        yield return showPor(porAka);
        yield return quickText(new Vector3(0, 0, 10), "Boss...", true);
        yield return showPor(porHatoba);
        yield return quickText(new Vector3(0, 0, 10), "Even still, who's to say it isn't? This is the only affogato we know, so to me it's the only true affogato. It's our affogato.", true);
        yield return showPor(porAka);
        yield return quickText(new Vector3(0, 0, 10), "Please, boss... bestow upon me an affogato as well!", true);
        yield return showPor(porHatoba);
        yield return quickText(new Vector3(0, 0, 10), "Have as much as you like.", true);
        yield return showPor(porAka);
        yield return quickText(new Vector3(0, 0, 10), "Its Italian fragrance makes me feel like I'm in Rome...", true);
        yield return showPor(porHatoba);
        yield return quickText(new Vector3(0, 0, 10), "Good, Akama. Welcome to the world of affogato. ", true);
        yield return showPor(porAka);
        yield return quickText(new Vector3(0, 0, 10), "Before we get to Rome... what on earth did we meet to talk about today?", true);
        yield return showPor(porHatoba);
        yield return quickText(new Vector3(0, 0, 10), "Oh, right, my bad. I got so happy you understood my love for this disgusting coffee that I almost forgot...", true);
        yield return showPor(porAka);
        yield return quickText(new Vector3(0, 0, 10), "It's about Jabroni, right?", true);
        yield return showPor(porHatoba);
        yield return quickText(new Vector3(0, 0, 10), "Yeah, that monster. I see what you mean now- guy's changed.", true);
        yield return showPor(porAka);
        yield return quickText(new Vector3(0, 0, 10), "Did you talk to him?", true);
        yield return showPor(porHatoba);
        yield return quickText(new Vector3(0, 0, 10), "I wouldn't really call it a \"talk.\" Can't say anything until he says something first.", true);
        yield return showPor(porAka);
        yield return quickText(new Vector3(0, 0, 10), "What on earth happened to him?", true);
        yield return showPor(porHatoba);
        yield return quickText(new Vector3(0, 0, 10), "All I could see was the vast depths of those pitch black pupils of his. They were full of bloodlust-- this guy wants to kill. But... I don't know who.", true);
        yield return showPor(porAka);
        yield return quickText(new Vector3(0, 0, 10), "So what do you need me for, boss?", true);
        yield return showPor(porHatoba);
        yield return quickText(new Vector3(0, 0, 10), "He's waiting in room 303 of this hotel. Can you go see him?", true);
        yield return showPor(porAka);
        yield return quickText(new Vector3(0, 0, 10), "Sure, boss, but... I don't know if I can deal with him on my own. Is that okay with you?", true);
        yield return showPor(porHatoba);
        yield return quickText(new Vector3(0, 0, 10), "Yeah, I don't think I have it in me to kill him, either... that's why I need you to do it.", true);
        yield return showPor(porAka);
        yield return quickText(new Vector3(0, 0, 10), "Anything could happen up there... but that's the most fun part about this job.", true);
        yield return showPor(porHatoba);
        yield return quickText(new Vector3(0, 0, 10), "I'm counting on you, Akama.", true);
        yield return showPor(porAka);
        yield return quickText(new Vector3(0, 0, 10), "I'm off, boss.", true);
        yield return showPor(porHatoba);
        yield return quickText(new Vector3(0, 0, 10), "...", true);

        // The same pattern as before closes the lounge scene: fade the song, wipe, then pause two
        // seconds.
        StopSong(sound.songLounge);

        yield return SceneWipe();

        yield return new WaitForSeconds(2.0f);
        PlaySong(sound.songFinding);
        // porAo is moved to the porRight anchor before it is first shown.
        porAo.transform.position = porRight.transform.position;
        yield return showPor(porAka);
        yield return quickText(new Vector3(0, 0, 10), "Sounds good?", true);
        yield return showPor(porAo);
        yield return quickText(new Vector3(0, 0, 10), "I guess.", true);
        yield return showPor(porAka);
        yield return quickText(new Vector3(0, 0, 10), "What should we do?", true);
        yield return showPor(porAo);
        yield return quickText(new Vector3(0, 0, 10), "What do you want to do?", true);
        yield return showPor(porAka);
        yield return quickText(new Vector3(0, 0, 10), "I think Boss is gone.", true);
        yield return showPor(porAo);
        yield return quickText(new Vector3(0, 0, 10), "That guy's hiding something from us. No doubt about it.", true);
        yield return showPor(porAka);
        yield return quickText(new Vector3(0, 0, 10), "Let's find out what it is.", true);
        yield return showPor(porAo);
        yield return quickText(new Vector3(0, 0, 10), "I mean, I want to, but...", true);
        yield return showPor(porAka);
        yield return quickText(new Vector3(0, 0, 10), "You're wondering what we should do about Jabroni first, right?", true);
        yield return showPor(porAo);
        yield return quickText(new Vector3(0, 0, 10), "Yeah. That guy's dangerous. We can't just leave him unattended.", true);
        yield return showPor(porAka);
        yield return quickText(new Vector3(0, 0, 10), "But he's one of us. Well, I guess he was...", true);
        yield return showPor(porAo);
        yield return quickText(new Vector3(0, 0, 10), "Feelings aside, I think we've got no choice but to deal with him. What do you think?", true);
        yield return showPor(porAka);
        yield return quickText(new Vector3(0, 0, 10), "He's not relevant to us anymore, even if he was our friend.", true);
        yield return showPor(porAo);
        yield return quickText(new Vector3(0, 0, 10), "I guess it's decided then.", true);
        yield return showPor(porAka);
        yield return quickText(new Vector3(0, 0, 10), "I'll do it myself. Can you take care of the Boss?", true);
        yield return showPor(porAo);
        yield return quickText(new Vector3(0, 0, 10), "Sure. Be careful out there. This place reeks of blood.", true);
        yield return showPor(porAka);
        yield return quickText(new Vector3(0, 0, 10), "Don't worry. Blood's my specialty.", true);
        StopSong(sound.songFinding);

        yield return SceneWipe();

        yield return new WaitForSeconds(2.0f);
        PlaySong(sound.songGalaxy);

        // The box is placed lower, at y -3, and sized from the longest line of the elevator
        // monologue. The following showText calls reuse this box without resizing it.
        yield return showTextBox(new Vector3(0, -3, 10), "You picked a good day to get on this elevator, because from here on out it's time for non-stop after work classic rock!");
        // Lowers porAka to the box's height while keeping its x and z. It stays there until
        // Greenout moves it to porRight.
        porAka.transform.position = new Vector3(porAka.transform.position.x, -3f, porAka.transform.position.z);
        yield return showPor(porAka);

        // All lines from here share one open box until hideTextBox. The bool on each call is
        // passed straight to receiveText.
        yield return showText("Okay, I'll be commentating live from here on out.", true);
        yield return showText("So, since the room number is 303...", true);
        yield return showText("It's on the 3rd floor, right?", true);


        // The prop grows over one second. The 1.2 second wait lets the growth finish before the
        // door sound plays.
        iTween.ScaleTo(yotsuyama, new Vector3(1f, 1f, 1f), 1f);
        yield return new WaitForSeconds(1.2f);
        source.PlayOneShot(sound.elevatorDoor, 0.9f);

        yield return showText("Elevator doors are opening...", true);
        yield return showText("Hey, this thing's pretty snazzy. Looks new.", false);

        // Each elevator sound is fired before the next line appears, so the sounds happen at
        // whatever pace the player advances.
        source.PlayOneShot(sound.elevatorStart, 1.0f);

        yield return showText("Yotsuyama Electric Company, huh?", true);
        yield return showText("They uphold a standard, that's for sure.", false);
        yield return showText("Oh, someone else walked in.", true);
        yield return showText("Ah, Katayama-san, good evening.", false);
        yield return showText("Done for the day?", false);
        yield return showText("Good work.", false);
        yield return showText("Wish I could say the same.", true);
        yield return showText("I'm still on the clock!", false);
        yield return showText("I gotta stay focused!", false);
        yield return showText("This is a dangerous job after all.", false);
        yield return showText("You picked a good day to get on this elevator, because from here on out it's time for non-stop after work classic rock!", true);
        yield return showText("What am I even saying...", true);
        yield return showText("Oh, I forgot to press the button for the 3rd floor...", false);

        source.PlayOneShot(sound.elevatorMove, 1.0f);

        yield return showText("I'm coming up on the third floor now...", true);

        // The shrink is started without waiting, so the next line appears while the prop is still
        // shrinking. Its scale stays at 0 until the credits reuse it.
        iTween.ScaleTo(yotsuyama, new Vector3(0f, 0f, 0f), 1f);

        yield return showText("Sorry for talking so much.", false);
        yield return showText("But isn't it awkward when you just stand with someone in silence?", true);

        source.PlayOneShot(sound.elevatorChime, 1.0f);

        yield return showText("I don't think so, but you never know about other people...", true);

        source.PlayOneShot(sound.elevatorDoor, 1.0f);

        yield return showText("Well, whatever. We're here.", true);
        yield return showText("I was feeling pretty relaxed...", false);
        yield return showText("But then I got to the door.", false);
        yield return showText("Now my body's frozen up.", true);
        yield return showText("This guy's real fucked up, huh!", false);
        yield return showText("This might be where my journey ends.", false);
        yield return showText("Oh, spoke too soon.", true);
        yield return showText("The room's door unlocked by itself.", false);
        yield return showText("Oh, my bad sir, I was just on my way home.", true);
        yield return showText("Have a good night!", false);
        yield return showText("...is what I would like to say.", true);
        yield return showText("Hey, Ao... I might die.", false);
        yield return showText("Sorry. I know I promised...", false);
        yield return showText("Just know you were the best buddy a guy could ask for.", true);
        yield return showText("...Huh?", true);
        yield return showText("Wait, you're not Jabroni!", false);

        StopSong(sound.songGalaxy);

        // The elevator box is closed first, because quickText opens its own box back at (0, 0,
        // 10).
        yield return hideTextBox();

        yield return quickText(new Vector3(0, 0, 10), "Who the fuck are you?", true);

        // The covers are asked to fade to 1 over one second, and a three-second wait follows
        // before Blueout begins.
        iTween.FadeTo(black, 1, 1f);
        iTween.FadeTo(bgCover, 1, 1f);
        yield return new WaitForSeconds(3.0f);
        // Started rather than yielded, so Redout ends here and Blueout runs as a separate
        // coroutine.
        StartCoroutine(Blueout());
    }

    IEnumerator Blueout()
    {
        // Second part. redBG is turned off, the blue title is shown, rotation switches from left
        // to right, and the light and border turn blue.
        black.SetActive(true);
        bgCover.SetActive(true);
        redBG.SetActive(false);
        titleBlueout.SetActive(true);
        source.PlayOneShot(sound.scenarioEnter, 0.9f);
        // Clears the flag Redout set before setting rotateright, so only the new flag is on as far
        // as this class sets them.
        room.GetComponent<roomRotate>().rotateleft = false;
        room.GetComponent<roomRotate>().rotateright = true;
        lights.GetComponent<Light>().color = Color.blue;
        borderMat.color = Color.blue;

        // blueBG appears one second after the title. The next two seconds keep the title fully
        // visible before the three-second fade.
        yield return new WaitForSeconds(1);
        blueBG.SetActive(true);
        yield return new WaitForSeconds(2f);
        iTween.FadeTo(black, 0f, 3f);
        iTween.FadeTo(bgCover, 0, 3f);
        iTween.FadeTo(titleBlueout, 0f, 3f);
        yield return new WaitForSeconds(3.0f);
        black.SetActive(false);
        bgCover.SetActive(false);
        iTween.FadeTo(black, 1f, 3f);
        iTween.FadeTo(bgCover, 1, 3f);
        // porAo moves to the porLeft anchor, the opposite side from where Redout placed it.
        porAo.transform.position = porLeft.transform.position;
        PlaySong(sound.songDigging);

        yield return showPor(porAo);
        yield return quickText(new Vector3(0, 0, 10), "Boss.", true);
        yield return showPor(porHatoba);
        yield return quickText(new Vector3(0, 0, 10), "Oh, it's you, Ao... Why're you here?", true);
        yield return showPor(porAo);
        yield return quickText(new Vector3(0, 0, 10), "Akama called for backup. Said to protect you, boss.", true);
        yield return showPor(porHatoba);
        // The string given to showTextBox only sets the box size and is never displayed whole. The
        // showText calls after it then fill that box one line at a time.
        yield return showTextBox(new Vector3(0, 0, 10), "Protect me, huh... Well, whatever, do what you want. padding padding");
        yield return showText("Protect me, huh...", true);
        yield return showText("Hey, Ao.", true);
        yield return showText("You two are the perfect combo.", false);
        yield return showText("I can count on you guys.", true);
        yield return showText("You're not wild like Shinko and Jabroni.", false);
        yield return hideTextBox();

        yield return showPor(porAo);
        // Extra words lengthen the sizing string, which raises the estimated line count and
        // therefore the box height for the group of lines that follows.
        yield return showTextBox(new Vector3(0, 0, 10), " padding padding padding You know, in the last game, The Silver Case, all the side detectives were fully developed and had a ton of lines. What's with The 25th Ward?! None of us get to say anything!");

        yield return showText("That's why we're supporting characters.", true);
        yield return showText("We've got barely any lines!", false);
        yield return showText("You know, in the last game, The Silver Case, all the side detectives were fully developed and had a ton of lines.", true);
        yield return showText("What's with The 25th Ward?! None of us get to say anything!", false);
        yield return showText("It's a complete slack off job if you ask me.", true);
        yield return hideTextBox();

        yield return showPor(porHatoba);
        yield return showTextBox(new Vector3(0, 0, 10), "padding padding What do you want me to do about any of this?");

        yield return showText("Ao.", true);
        yield return showText("What do you want me to do about any of this?", true);
        yield return hideTextBox();

        yield return showPor(porAo);
        // Here the sizing string is the first line of the group, and the second, shorter line
        // reuses the same box.
        yield return showTextBox(new Vector3(0, 0, 10), "I just want you to hear out our complaints.");
        yield return showText("I just want you to hear out our complaints.", true);
        yield return showText("Anyway, you were saying?", true);
        yield return hideTextBox();

        yield return showPor(porHatoba);
        yield return quickText(new Vector3(0, 0, 10), "You heard from Akama?", true);
        yield return showPor(porAo);
        yield return quickText(new Vector3(0, 0, 10), "Yes, for the most part. Can you tell us what you're hiding?", true);
        yield return showPor(porHatoba);
        yield return quickText(new Vector3(0, 0, 10), "What I'm hiding...", true);

        yield return showPor(porAo);
        yield return showTextBox(new Vector3(0, 0, 10), "It's simple. Yellow, green or purple.");
        yield return showText("It's simple. Yellow, green or purple.", true);
        yield return showText("Which do you like best?", true);
        yield return hideTextBox();

        yield return showPor(porHatoba);
        yield return showTextBox(new Vector3(0, 0, 10), "Ao, are you fucking with me or something?");
        yield return showText("Ao, are you fucking with me or something?", true);
        yield return showText("That some kind of code?", true);
        yield return hideTextBox();

        yield return showPor(porAo);
        yield return quickText(new Vector3(0, 0, 10), "Pink is also an option.", true);
        yield return showPor(porHatoba);
        yield return quickText(new Vector3(0, 0, 10), "What are you getting at, asshole? Just tell me straight up!", true);

        yield return showPor(porAo);
        // The sizing string repeats one sentence five times, so setSize's wrap estimate gives a
        // tall box for the four lines after it.
        yield return showTextBox(new Vector3(0, 0, 10), "Boss, don't make Akama kill him. Boss, don't make Akama kill him. Boss, don't make Akama kill him. Boss, don't make Akama kill him. Boss, don't make Akama kill him.");
        yield return showText("Boss, don't make Akama kill him.", true);
        yield return showText("Even if he looks like that,", false);
        yield return showText("Jabroni is one of us.", false);
        yield return showText("It's just too cruel.", false);
        yield return hideTextBox();

        yield return showPor(porHatoba);
        yield return quickText(new Vector3(0, 0, 10), "I can't ask Shinko to do it. You know that.", true);
        yield return showPor(porAo);
        yield return showTextBox(new Vector3(0, 0, 10), "What a selfish fuckin' decision. What a selfish fuckin' decision.");
        yield return showText("What a selfish fuckin' decision.", true);
        yield return showText("Well, if Akama gets killed,", false);
        yield return showText("I'm gonna kill you, boss.", true);
        yield return showText("Be ready for that.", false);
        yield return hideTextBox();

        yield return showPor(porHatoba);
        yield return quickText(new Vector3(0, 0, 10), "I'm always ready for that. Come at me any time you like.", true);
        yield return showPor(porAo);
        yield return quickText(new Vector3(0, 0, 10), "After we take out Jabroni, you're next.", true);
        yield return showPor(porHatoba);
        yield return showTextBox(new Vector3(0, 0, 10), "Aoyama, about earlier. Aoyama, about earlier.  Padding");
        yield return showText("I see.", true);
        yield return showText("Aoyama, about earlier.", true);
        yield return showText("My favorite color's green.", false);
        yield return hideTextBox();

        yield return showPor(porAo);
        yield return showTextBox(new Vector3(0, 0, 10), "I'll start the preparations.");
        yield return showText("Understood.", true);
        yield return showText("I'll start the preparations.", true);
        yield return hideTextBox();
        StopSong(sound.songDigging);

        yield return SceneWipe();

        yield return new WaitForSeconds(2.0f);

        PlaySong(sound.songInvestigation);

        // Sets the size directly instead of through setSize. textBox sits on textBoxObj, so this
        // is the same silverRect. The box is then scaled up without being moved, so it opens where
        // the last showTextBox left it.
        textBox.GetComponent<silverRect>().applySize(0.62f, 1f);

        iTween.ScaleTo(textBoxObj, new Vector3(1f, 1f, 1f), 0.5f);
        yield return showPor(porAo);

        // These lines appear in the 0.62 by 1 box set just above. No showTextBox call comes
        // between, so the size is not recomputed.
        yield return showText("Now then...", true);
        yield return showText("Damn this ancient-ass cellphone...", false);
        yield return showText("I upgraded to a newer model, but...", false);
        yield return showText("I just can't read the text at all.", false);
        yield return showText("It's too fuckin' small!", false);
        yield return showText("Which is it...", false);
        yield return hideTextBox();

        // Sets a smaller box, 0.40 high and 0.25 wide, for the short beep syllables.
        textBox.GetComponent<silverRect>().applySize(0.40f, 0.25f);

        iTween.ScaleTo(textBoxObj, new Vector3(1f, 1f, 1f), 0.5f);
        yield return showPor(porAo);

        // Each beep plays just before its syllable is shown. Because showText waits for a press,
        // the beeps follow the player's pace.
        source.PlayOneShot(sound.phoneBeep, 1f);
        yield return showText("MI-", true);
        source.PlayOneShot(sound.phoneBeep, 1f);
        yield return showText("DO-", false);
        source.PlayOneShot(sound.phoneBeep, 1f);
        yield return showText("RI", false);
        source.PlayOneShot(sound.phoneBeep, 1f);
        yield return showText("MI-", true);
        source.PlayOneShot(sound.phoneBeep, 1f);
        yield return showText("DO-", false);
        source.PlayOneShot(sound.phoneBeep, 1f);
        yield return showText("RI-", false);
        source.PlayOneShot(sound.phoneBeep, 1f);
        yield return showText("KA-", false);
        source.PlayOneShot(sound.phoneBeep, 1f);
        yield return showText("WA", false);
        yield return hideTextBox();
        yield return showPor(porAo);
        // A regular showTextBox call returns the box to (0, 0, 10) and resizes it from this string
        // for the call that follows.
        yield return showTextBox(new Vector3(0, 0, 10), "Where the hell's the call button?");
        yield return showText("Ah, here it is...", true);
        yield return showText("Where the hell's the call button?", true);
        yield return showText("This it?", true);

        yield return showText("Now...", true);
        // The ring plays before the greeting is shown. The lines after it alternate only with
        // presses, with no further sounds until the box closes.
        source.PlayOneShot(sound.phoneRing, 1f);
        yield return showText("...Hello, this is Aoyama.", true);
        yield return showText("It's been a while, Midorikawa.", true);
        yield return showText("I have a job for you.", true);
        yield return showText("Yes...", true);
        yield return showText("Yes...", true);
        yield return showText("Half the money in advance,", true);
        yield return showText("half the money afterwards.", true);
        yield return showText("Yes...", true);
        yield return showText("That price will be fine.", true);
        yield return showText("The place...", true);
        yield return showText("The Union Hotel, room 303.", true);
        yield return showText("Yes, thank you very much.", true);
        yield return showText("The target's name...", true);
        yield return showText("I see...", true);
        yield return showText("Well then...", true);
        yield return showText("Thank you, good bye.", true);
        yield return hideTextBox();

        // Plays the hang-up sound between two one-second pauses, with no box showing.
        yield return new WaitForSeconds(1.0f);
        source.PlayOneShot(sound.phoneOff, 1f);
        yield return new WaitForSeconds(1.0f);

        // The quickText that follows resizes, moves and scales the box again, so this scale-up is
        // overtaken.
        iTween.ScaleTo(textBoxObj, new Vector3(1f, 1f, 1f), 0.5f);

        yield return quickText(new Vector3(0, 0, 10), "Greedy bastard.", true);
        // quickText has already hidden the box and the portrait. With every scale at 0, this
        // call's portrait loop skips every portrait and only the wipe and the box tween run again.
        yield return hideTextBox();
        yield return new WaitForSeconds(0);

        // Plays the phone-on and ring sounds, each followed by a one-second pause, before the
        // portrait and the next box appear.
        source.PlayOneShot(sound.phoneOn, 1f);
        yield return new WaitForSeconds(1.0f);
        source.PlayOneShot(sound.phoneRing, 1f);
        yield return new WaitForSeconds(1.0f);

        yield return showPor(porAo);
        yield return showTextBox(new Vector3(0, 0, 10), "20 minutes, bring it in 20 minutes!");

        yield return showText("Ah, it's me.", true);
        yield return showText("Is the rep there?", true);
        yield return showText("No... okay then.", true);
        yield return showText("Get one ready quickly.", true);
        yield return showText("It's Midorikawa's place.", true);
        yield return showText("It's twice the regular price.", true);
        yield return showText("Said no early discounts.", true);
        yield return showText("Same day's twice the price.", true);
        yield return showText("Yeah, counting on you.", true);
        yield return showText("And can you send a car over here?", true);
        yield return showText("I'm at the Union.", true);
        yield return showText("Yeah. 30 minutes...", true);
        yield return showText("Hurry up then!", true);
        yield return showText("20 minutes, bring it in 20 minutes!", true);
        yield return showText("Yeah, thanks.", true);
        // The song starts fading before the box closes and before the hang-up sound.
        StopSong(sound.songInvestigation);
        yield return hideTextBox();
        source.PlayOneShot(sound.phoneOff, 1f);

        yield return new WaitForSeconds(2.0f);
        yield return quickText(new Vector3(0, 0, 10), "Well, let's go check on Jabroni.", true);

        // A time of 0 makes these fades take effect immediately.
        iTween.FadeTo(black, 1, 0f);
        iTween.FadeTo(bgCover, 1, 0f);
        yield return new WaitForSeconds(3.0f);
        // Greenout starts as a separate coroutine and Blueout ends.
        StartCoroutine(Greenout());
    }

    IEnumerator Greenout()
    {
        // Third part. blueBG is swapped for greenBG, the green title is shown, rotation switches
        // to rotateup, the room's orientation is reset, and the light and border turn green.
        black.SetActive(true);
        bgCover.SetActive(true);
        greenBG.SetActive(true);
        blueBG.SetActive(false);
        titleGreenout.SetActive(true);
        source.PlayOneShot(sound.scenarioEnter, 0.9f);
        room.GetComponent<roomRotate>().rotateright = false;
        room.GetComponent<roomRotate>().rotateup = true;
        // Replaces whatever orientation the rightward rotation reached with this object's
        // rotation.
        room.transform.rotation = this.gameObject.transform.rotation;
        lights.GetComponent<Light>().color = Color.green;
        borderMat.color = Color.green;

        yield return new WaitForSeconds(1);
        greenBG.SetActive(true);
        yield return new WaitForSeconds(2f);
        iTween.FadeTo(black, 0f, 3f);
        iTween.FadeTo(bgCover, 0, 3f);
        iTween.FadeTo(titleGreenout, 0f, 3f);
        yield return new WaitForSeconds(3.0f);
        // This uses the same cover sequence as the other parts: deactivate after fading out, then
        // request a fade back to 1.
        black.SetActive(false);
        bgCover.SetActive(false);
        iTween.FadeTo(black, 1f, 3f);
        iTween.FadeTo(bgCover, 1, 3f);
        // Places porMidori at the left anchor and both porAo and porAka at the right anchor. From
        // here, porAka is drawn at the same spot as porAo.
        porMidori.transform.position = porLeft.transform.position;
        porAo.transform.position = porRight.transform.position;
        porAka.transform.position = porRight.transform.position;
        // songWind is the only song PlaySong plays at full volume.
        PlaySong(sound.songWind);

        yield return showPor(porMidori);

        // The sizing string is longer than the lines shown here, which gives the monologue a
        // taller box.
        yield return showTextBox(new Vector3(0, 0, 10), "I've been through a lot of shit because of the colour green. I wanted to hate my parents for giving me a name like this, but I just couldn't. padding padding");

        yield return showText("My name's Midori Midorikawa.", true);
        yield return showText("I'm a cleaner.", false);
        yield return showText("My younger sister's name's Doremi Midorikawa.", true);
        yield return showText("You know, like the notes? Do, re, mi, fa, so…", false);
        yield return showText("It's one of those bizarre names.", false);
        yield return showText("My home's near Midoriyama Studio.", true);
        yield return showText("During my rebellious teen years I went by Kimidori. ", true);
        yield return showText("You know, like yellow-green?", false);
        yield return showText("It's all one big tragedy, really, since my favourite colour is red.", true);
        yield return showText("I was cursed by the colour green.", false);
        yield return showText("I've been through a lot of shit because of the colour green. I wanted to hate my parents for giving me a name like this, but I just couldn't.", true);
        yield return showText("I loved mom and dad…", true);
        yield return showText("But there's someone I loved more than them.", false);
        yield return showText("The person who taught me the way of the cleaner.", true);
        yield return showText("What kind of cleaning, you ask?", false);
        yield return showText("Where should I begin…", false);
        yield return showText("Time here is warped, so I can't really order it all together too well.", true);
        yield return showText("I'll start from the beginning.", true);

        yield return hideTextBox();

        StopSong(sound.songWind);

        yield return SceneWipe();

        yield return new WaitForSeconds(2.0f);

        // After the wipe, the scene continues with a new song and the same portrait shown again.
        PlaySong(sound.songKEnt);
        yield return showPor(porMidori);
        yield return showTextBox(new Vector3(0, 0, 10), "I smelled blood… My coworkers also smell like blood and you smell just like them. padding paddin gpadding padding padding ");
        yield return showText("Aoyama first noticed me one day when I was just finished some cleaning.", true);
        yield return showText("He was a cool looking, middle-aged detective, real old-fashioned type.", true);
        yield return showText("His piercing glare went right through me,", true);
        yield return showText("but I perfectly controlled my eye movement and tried to guard from his attack.", false);
        yield return showText("But that man's eyes looked deep into my mind,", true);
        yield return showText("and I couldn't breathe.", false);
        yield return showText("\"How did you know?\" I asked.", true);
        yield return hideTextBox();

        yield return showPor(porAo);
        yield return showTextBox(new Vector3(0, 0, 10), "My coworkers also smell like blood My coworkers also smell like blood padding padding padding");

        yield return showText("\"I smelled blood…", true);
        yield return showText("My coworkers also smell like blood", false);
        yield return showText("and you smell just like them.\"", false);

        yield return hideTextBox();

        yield return showPor(porMidori);
        yield return showTextBox(new Vector3(0, 0, 10), "I smelled blood… My coworkers also smell like blood and you smell just like them. padding paddin gpadding padding padding ");

        yield return showText("I think at first it was about revenge.", true);

        yield return showText("After being relentlessly teased and called a green piece of shit by the boys in the class,", true);
        yield return showText("I was then ignored by the girls I called \"friends,\" too.", true);
        yield return showText("Their names were Miyuki and Ritsuko.", true);
        yield return showText("I'll never forgive them.", false);
        yield return showText("I followed the two when they both went to the bathroom together and confronted them about it.", true);

        yield return hideTextBox();
        // porMiyu and porRitsu, shown next, each get one box sized from its own string.
        yield return showPor(porMiyu);

        yield return showTextBox(new Vector3(0, 0, 10), " padding padding The other two included a bookworm who was bland and had no interest in her surroundings, and the other a modest and silent kind of girl.");

        yield return showText("\"I only became your friend out of pity,  Midori.", true);
        yield return showText("But if we're gonna be targeted because of your bullshit, leave me out of it.", false);
        yield return showText("This friendship has always been just between me and Ritsuko.", true);
        yield return showText("You should be grateful that we let you butt in at all.\"", false);

        yield return hideTextBox();
        yield return showPor(porRitsu);

        yield return showTextBox(new Vector3(0, 0, 10), "Don't get me mixed up. I've been friends with Miyuki since preschool and elementary. padding padding");

        yield return showText("\"Don't get me mixed up. I've been friends with Miyuki since preschool and elementary. ", true);
        yield return showText("You're just an extra. Don't get cocky just because you got a pretty-looking face, kay?!\"", true);

        yield return hideTextBox();
        yield return showPor(porMidori);

        yield return showTextBox(new Vector3(0, 0, 10), "The other two included a bookworm who was bland and had no interest in her surroundings, and the other a modest and silent kind of girl.");
        yield return showText("Ritsuko swung at me.", true);
        yield return showText("I swung back as reflex, then her head flew off.", false);
        yield return showText("Miyuki went crazy and started throwing punches and kicks.", true);
        yield return showText("I yelled at her to stop and pushed back, then her torso flew off and only her legs were left.", true);
        yield return showText("What's with that?", true);
        yield return showText("Is it because of the almond tofu I ate during my lunch break?", false);
        yield return showText("Anyway, I took off.", false);
        yield return showText("The police came to the school, and the forensics team conducted a thorough investigation.", true);
        yield return showText("Then it was announced the next day that it was a homicide with the suspect still at large.", true);
        yield return showText("I put on my best sad face and gave a testimony for the TV crew.", true);
        yield return showText("I was their friend, after all.", false);
        yield return showText("Things quieted down after about eight months.", true);
        yield return showText("It was like nothing happened at all.", false);
        yield return showText("Like clockwork, people started bullying me again.", true);
        yield return showText("I decided I'd clean the boys too.", false);
        yield return showText("During pool class in P.E., I came up with some excuse saying it was my time of the month and sat out.", true);
        yield return showText("There were three of us sitting on the sidelines like that.", true);
        yield return showText("The other two included a bookworm who was bland and had no interest in her surroundings, and the other a modest and silent kind of girl.", true);
        yield return showText("They were always against the bullying, and I liked that about them.", true);
        yield return showText("The bookworm always gave disapproving glares at the attackers whenever they came after me.", true);
        yield return showText("The silent girl always cried in the far end of the classroom when things got heavy.", true);
        yield return showText("They were innocent.", true);
        yield return showText("I set out to clean the boys locker room.", true);
        yield return showText("Then I cleaned out the girls locker room.", false);
        yield return showText("I painted the place with blood.", false);
        yield return showText("There were a few survivors.", true);
        yield return showText("They all said the perpetrator was dressed in pitch black clothes.", true);
        yield return showText("After that I laid low for the rest of my high school days.", true);
        yield return showText("But the bullying didn't end there either.", true);
        yield return showText("A guy asked me out and I went out with him without giving it a second thought.", true);
        yield return showText("I didn't have any reason to reject him, since he was a nice guy,", true);
        yield return showText("but I had let my guard down.", false);
        yield return showText("I had no idea that this guy, Yabumoto Sho, ", true);
        yield return showText("was the most popular among the girls in my whole grade.", false);
        yield return showText("In my ignorance I also fell prey to the worst case of bullying yet.", true);
        yield return showText("It's hard to talk about even now.", false);
        yield return showText("For example, all my molars were pulled out by some fucking dentist's son.", true);
        yield return showText("I thought I'd seen the most depraved of the depraved,", true);
        yield return showText("but this guy was really a savage piece of shit.", false);
        yield return showText("He and his cronies kept escalating it.", true);
        yield return showText("They were dedicated to their cause.", true);
        yield return showText("I have to give it to those savages.", true);
        yield return showText("It all came to a head one night when I was kidnapped and dragged off to the port.", true);
        yield return showText("They had hired a professional killer to take care of me, as \"the final ritual.\"", true);
        yield return showText("When push comes to shove, they don't get their own hands dirty.", true);
        yield return showText("Those small time criminals are thorough like that.", true);
        yield return showText("Those fucking kids were all drugged up, revved up on EDM and their heads were high up in the clouds too.", true);
        yield return showText("Suddenly, the blaring sound stopped…", true);
        yield return showText("The atmosphere changed in an instant.", false);
        // The song changes between two lines of the same open box. The old song fades over two
        // seconds while the new one starts at once at 0.75.
        StopSong(sound.songKEnt);
        yield return showText("The sound didn't just disappear, but it was replaced.", true);
        PlaySong(sound.songDetective);

        yield return showText("It felt like cold air was welling up from the bottom of the darkness.", true);
        yield return showText("Like the chills you get right before you encounter a boss character.", true);
        yield return showText("And just as I expected, a boss appeared.", true);
        yield return showText("This one's really dangerous.", false);
        yield return showText("This assassin has a menacing aura different from your average Joe.", true);
        yield return showText("An emotionless menace.", false);
        yield return hideTextBox();
        // A short pause with nothing on screen separates the monologue from the next line.
        yield return new WaitForSeconds(0.8f);

        // No showPor comes before this line, so it appears without a portrait.
        yield return quickText(new Vector3(0, 0, 10), "So this is what they call criminal power.", true);

        yield return showPor(porMidori);
        yield return showTextBox(new Vector3(0, 0, 10), "I'll use my special Nightmare Sonic Blast to end this now! I'll use my special Nightmare Sonic Blast to end this now!");
        yield return showText("Body's slowly swaying.", true);
        yield return showText("I'll use my special Nightmare Sonic Blast to end this now!", true);
        yield return showText("Dodged it!?", true);
        yield return showText("No way.", true);
        yield return showText("This is bad.", false);
        yield return showText("Can't see...", false);
        yield return showText("Where?", false);
        yield return showText("There!", false);
        yield return showText("Have to erase it with the Big Bang Cannon.", true);
        yield return showText("What? He split his own body!?", true);
        yield return showText("Now I'm surrounded by multiple killers.", true);
        yield return showText("So this is it.", true);
        yield return showText("Damn it...", true);
        yield return showText("I'll use my Space Q in exchange with my life…", true);
        // Closes the box, then fades the song. A two-second silence and the next song follow
        // before the new speaker.
        yield return hideTextBox();

        StopSong(sound.songDetective);

        yield return new WaitForSeconds(2.0f);

        PlaySong(sound.songCrypt);

        // porUnknown speaks in this exchange until the introduction near the end of the scene.
        yield return showPor(porUnknown);
        yield return quickText(new Vector3(0, 0, 10), "Hold it right there, Midori Midorikawa.", true);
        yield return showPor(porMidori);
        yield return quickText(new Vector3(0, 0, 10), "Huh? Huh? Huh? Where am I?", true);
        yield return showPor(porUnknown);
        yield return quickText(new Vector3(0, 0, 10), "The south.", true);
        yield return showPor(porMidori);
        yield return quickText(new Vector3(0, 0, 10), "South of what?", true);
        yield return showPor(porUnknown);
        yield return quickText(new Vector3(0, 0, 10), "Did you know that a place like this exists in this world?", true);
        yield return showPor(porMidori);
        yield return quickText(new Vector3(0, 0, 10), "What the hell is this?", true);

        // maitai grows over one second while the portrait and box open. It is shrunk over 0.4
        // seconds once that box is hidden.
        iTween.ScaleTo(maitai, new Vector3(1f, 1f, 1f), 1f);
        yield return showPor(porUnknown);
        // This box opens at y -3, below the default position, like the elevator box in Redout.
        yield return showTextBox(new Vector3(0, -3, 10), "There is no alcohol in it, of course.");

        yield return showText("A maitai. The drink of the south.", true);
        yield return showText("There is no alcohol in it, of course.", true);
        yield return showText("No poison either.", true);
        yield return showText("Let us make a toast.", true);
        yield return hideTextBox();
        iTween.ScaleTo(maitai, new Vector3(0f, 0f, 0f), 0.4f);
        yield return showPor(porMidori);
        yield return quickText(new Vector3(0, 0, 10), "...Not bad.", true);
        yield return showPor(porUnknown);
        yield return quickText(new Vector3(0, 0, 10), "I changed the flow of time here, just a little.", true);
        yield return showPor(porMidori);
        yield return quickText(new Vector3(0, 0, 10), "You can do that?", true);
        yield return showPor(porUnknown);
        yield return quickText(new Vector3(0, 0, 10), "It's like an RPG. Do you play RPGs?", true);
        yield return showPor(porMidori);
        yield return quickText(new Vector3(0, 0, 10), "No.", true);

        yield return showPor(porUnknown);
        // The sizing string here is the last line of the group plus extra words, which gives the
        // group a taller box.
        yield return showTextBox(new Vector3(0, 0, 10), "And if you're negotiating like this, you should use the Black Magic job to set higher level skills. padding padding");

        yield return showText("Well, put simply, when you change jobs your skills change, too.", true);
        yield return showText("For example, in battle, the Assassin job has a lot of skill slots, right?", true);
        yield return showText("And if you're negotiating like this,", true);
        yield return showText("you should use the Black Magic job to set higher level skills.", false);
        yield return hideTextBox();

        yield return showPor(porMidori);
        yield return quickText(new Vector3(0, 0, 10), "What are you talking about?", true);
        yield return showPor(porUnknown);
        yield return quickText(new Vector3(0, 0, 10), "RPGs. Do you not like games?", true);
        yield return showPor(porMidori);
        yield return quickText(new Vector3(0, 0, 10), "I hate 'em.", true);
        yield return showPor(porUnknown);
        yield return quickText(new Vector3(0, 0, 10), "That's too bad… Oh well…", true);
        yield return showPor(porMidori);
        yield return quickText(new Vector3(0, 0, 10), "So what's your point?", true);

        yield return showPor(porUnknown);
        yield return showTextBox(new Vector3(0, 0, 10), "Because you're young, you have no control over your skills.");
        yield return showText("Midorikawa, you're still young.", true);
        yield return showText("Because you're young, you have no control over your skills.", true);
        yield return showText("They're useless the way they are now.", true);
        yield return showText("You should learn to control them.", true);
        yield return showText("Aren't you bored of letting your emotions run wild?", true);

        yield return hideTextBox();
        yield return showPor(porMidori);
        yield return quickText(new Vector3(0, 0, 10), "I just wanted to live in peace and quiet…", true);
        yield return showPor(porUnknown);
        yield return quickText(new Vector3(0, 0, 10), "Don't you understand that's impossible?", true);
        yield return showPor(porMidori);
        yield return quickText(new Vector3(0, 0, 10), "You think it's impossible?", true);
        yield return showPor(porUnknown);
        yield return quickText(new Vector3(0, 0, 10), "If you control them, it is possible.", true);
        yield return showPor(porMidori);
        yield return quickText(new Vector3(0, 0, 10), "How do I do that?", true);

        yield return showPor(porUnknown);
        // This is sized from the second line of the group, lengthened so the longest of the three
        // lines fits.
        yield return showTextBox(new Vector3(0, 0, 10), "You'll have benefits. Stock options come with it. padding padding");

        yield return showText("Would you like to join our Union? ", true);
        yield return showText("You'll have benefits. Stock options come with it.", true);
        yield return showText("Of course, air conditioning is fully equipped too.", true);
        yield return hideTextBox();
        yield return showPor(porMidori);
        yield return showTextBox(new Vector3(0, 0, 10), "I'll consider the offer, but I'm not done yet.");
        yield return showText("I'll consider the offer, but I'm not done yet.", true);
        yield return showText("Haven't cleaned all those fucking kids.", true);
        yield return showText("Can we talk about this afterwards?", true);
        yield return hideTextBox();
        yield return showPor(porUnknown);
        yield return quickText(new Vector3(0, 0, 10), "I will be waiting.", true);
        yield return showPor(porMidori);
        yield return quickText(new Vector3(0, 0, 10), "Well, I'll be going now.", true);
        yield return showPor(porUnknown);
        yield return quickText(new Vector3(0, 0, 10), "Miss Midorikawa, just one more thing please. I haven't introduced myself yet.", true);
        yield return showPor(porMidori);
        yield return quickText(new Vector3(0, 0, 10), "Oh, your name, huh?", true);
        StopSong(sound.songCrypt);
        // Gives two seconds of silence after the song fade, before the introduction.
        yield return new WaitForSeconds(2);
        // porKurumi replaces porUnknown from here.
        yield return showPor(porKurumi);
        // The sizing string repeats the introduction line twice, so the box gets the wrap height
        // of about 100 characters.
        yield return showTextBox(new Vector3(0, 0, 10), "I'm the Union representative, Kosuke Kurumizawa. I'm the Union representative, Kosuke Kurumizawa.");
        yield return showText("I'm the Union representative, Kosuke Kurumizawa.", true);
        yield return showText("Pleased to meet you.", false);
        yield return hideTextBox();

        yield return new WaitForSeconds(2);
        // This wipe is waited on. The next wipe, at the scene's end, is not.
        yield return SceneWipe();

        yield return new WaitForSeconds(2);

        PlaySong(sound.songWind);

        // porKurumi is moved to the porLeft anchor before it is first shown.
        porKurumi.transform.position = porLeft.transform.position;

        yield return showPor(porKurumi);
        yield return quickText(new Vector3(0, 0, 10), "It's me.", true);
        yield return showPor(porAo);
        // Sized from this one string; the two lines that follow share the box.
        yield return showTextBox(new Vector3(0, 0, 10), "Oh, it's you, rep. How was it? ");
        yield return showText("Oh, it's you, rep. How was it?", true);
        yield return showText("Good material, right?", true);
        yield return hideTextBox();

        yield return showPor(porKurumi);
        yield return showTextBox(new Vector3(0, 0, 10), "An excellent talent scout. ");
        yield return showText("You're amazing, Ao.", true);
        yield return showText("An excellent talent scout.", true);
        yield return showText("Very high quality.", true);
        yield return hideTextBox();

        yield return showPor(porAo);
        yield return showTextBox(new Vector3(0, 0, 10), "I had my eyes on her from when she was still small.");
        yield return showText("I had my eyes on her from when she was still small.", true);
        yield return showText("She's got a dangerous weapon.", true);
        yield return hideTextBox();

        yield return showPor(porKurumi);
        yield return quickText(new Vector3(0, 0, 10), "She will need to learn.", true);
        yield return showPor(porAo);
        yield return quickText(new Vector3(0, 0, 10), "You going to keep her at your place, rep?", true);
        yield return showPor(porKurumi);
        yield return quickText(new Vector3(0, 0, 10), "I will be the one guiding her, you can rest assured.", true);
        yield return showPor(porAo);
        yield return quickText(new Vector3(0, 0, 10), "So I take it you're gonna be generous with the reward?", true);
        yield return showPor(porKurumi);
        yield return quickText(new Vector3(0, 0, 10), "Of course.", true);
        yield return showPor(porAo);
        yield return quickText(new Vector3(0, 0, 10), "That's nice.", true);
        yield return showPor(porKurumi);
        yield return quickText(new Vector3(0, 0, 10), "Ao, it looks like the cleaning is over. ", true);
        yield return showPor(porAo);
        yield return quickText(new Vector3(0, 0, 10), "Okay, I'll go and make contact.", true);
        yield return showPor(porKurumi);
        yield return quickText(new Vector3(0, 0, 10), "I will leave it all to you.", true);
        yield return showPor(porAo);
        yield return showTextBox(new Vector3(0, 0, 10), "Can I visit you in the tropics too?");
        yield return showText("Yeah, leave it to me.", true);
        yield return showText("Can I visit you in the tropics too?", true);
        yield return hideTextBox();
        yield return showPor(porKurumi);
        yield return quickText(new Vector3(0, 0, 10), "Anytime. I will be waiting.", true);
        yield return showPor(porAo);
        yield return quickText(new Vector3(0, 0, 10), "That's a promise. See you later.", true);
        // The fade starts here. The wipe runs alongside the code below instead of blocking it.
        StopSong(sound.songWind);
        StartCoroutine(SceneWipe());

        // About midway through the wipe, the light turns white, the room's orientation is reset,
        // greenBG goes off and upward rotation stops. The three-second wait then runs past the
        // wipe's end.
        yield return new WaitForSeconds(2.0f);

        lights.GetComponent<Light>().color = Color.white;
        room.transform.rotation = this.gameObject.transform.rotation;
        greenBG.SetActive(false);
        // Clearing rotateup leaves rotateleft, rotateright and rotateup all false as far as this
        // class sets them.
        room.GetComponent<roomRotate>().rotateup = false;

        yield return new WaitForSeconds(3.0f);

        // Opens at the default position with no portrait. The sizing string repeats one line four
        // times, giving a tall box for the closing monologue.
        yield return showTextBox(new Vector3(0, 0, 10), "I'm at the place where points and lines cross in life. I'm at the place where points and lines cross in life. I'm at the place where points and lines cross in life. I'm at the place where points and lines cross in life.");
        yield return showText("Thanks for waiting everyone, I'm here.", true);
        yield return showText("I'm at the place where points and lines cross in life.", false);
        yield return showText("I will always be waiting.", false);
        yield return showText("I will kill the life.", true);
        yield return showText("I will destroy the life.", false);
        yield return showText("I will erase the life.", false);
        yield return showText("When everything is erased, it ends.", true);
        yield return showText("Actually… it's not the end yet.", false);
        yield return showText("The true end is to kill the past.", true);
        yield return showText("We shall meet in the past.", false);
        yield return hideTextBox();


        yield return new WaitForSeconds(2);
        // The last line of dialogue, shown in its own box with no portrait.
        yield return quickText(new Vector3(0, 0, 10), "Kamui Uehara is waiting.", true); 


        yield return new WaitForSeconds(1);

        // The elevator prop doubles as the credits display: its SpriteRenderer takes the credits
        // sprite and the prop grows from scale 0 over two seconds. Nothing follows, so the
        // coroutine ends with the credits on screen.
        yotsuyama.GetComponent<SpriteRenderer>().sprite = credits;
        iTween.ScaleTo(yotsuyama, new Vector3(1f, 1f, 1f), 2f);

    }
        
    }
