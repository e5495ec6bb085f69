using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The dialogue box. receiveText writes a line into boxText a few characters a frame, like a
/// typewriter, and raises TextFinished once the whole line shows.
/// </summary>
public class textBoxSilver : MonoBehaviour
{
    public Text boxText;
    public int charsPerFrame = 2;
    public event System.Action TextFinished;
    private string pending = "";
    private bool writing = false;
    private bool wiping = false;
    private float wipeLeft;

    /// <summary>
    /// wipe true clears the box first. false writes the line on a new line after what is already
    /// shown.
    /// </summary>
    public void receiveText(string text, bool wipe)
    {
        // A wipe still under way ends here, so it never erases the line that starts now.
        if (wipe || wiping)
        {
            boxText.text = "";
            wiping = false;
        }

        pending = boxText.text.Length > 0 ? "\n" + text : text;
        writing = true;
    }

    /// <summary>
    /// Clears the shown text once time has passed.
    /// </summary>
    public void wipe(float time)
    {
        wiping = true;
        wipeLeft = time;
    }

    void Update()
    {
        if (wiping)
        {
            wipeLeft -= Time.deltaTime;
            if (wipeLeft <= 0)
            {
                boxText.text = "";
                wiping = false;
            }
        }

        if (writing)
        {
            int count = System.Math.Min(charsPerFrame, pending.Length);
            boxText.text += pending.Substring(0, count);
            pending = pending.Substring(count);

            // Raised once, on the frame the last character shows. Until then screencontroller
            // ignores presses.
            if (pending.Length == 0)
            {
                writing = false;
                TextFinished?.Invoke();
            }
        }
    }
}
