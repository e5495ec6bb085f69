using UnityEngine;

/// <summary>
/// The scene's sounds. The clips play as one-shots on the sfx object's AudioSource. Each song is
/// an object with an AudioSource of its own, so it can be faded and restarted on its own.
/// </summary>
public class SFX : MonoBehaviour
{
    public AudioClip scene;
    public AudioClip scenarioEnter;
    public AudioClip elevatorDoor;
    public AudioClip elevatorStart;
    public AudioClip elevatorMove;
    public AudioClip elevatorChime;
    public AudioClip phoneBeep;
    public AudioClip phoneRing;
    public AudioClip phoneOff;
    public AudioClip phoneOn;
    public GameObject songFinding;
    public GameObject songLounge;
    public GameObject songGalaxy;
    public GameObject songDigging;
    public GameObject songInvestigation;
    public GameObject songWind;
    public GameObject songKEnt;
    public GameObject songDetective;
    public GameObject songCrypt;
}
