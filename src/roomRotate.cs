using UnityEngine;

/// <summary>
/// Turns the room behind the dialogue. screencontroller sets one flag for each chapter.
/// </summary>
public class roomRotate : MonoBehaviour
{
    public bool rotateleft = false;
    public bool rotateright = false;
    public bool rotateup = false;
    // Degrees a second.
    public float speed = 10f;

    void Update()
    {
        // Times deltaTime, so the rate does not depend on the frame rate.
        float degrees = speed * Time.deltaTime;

        if (rotateleft)
        {
            transform.Rotate(new Vector3(0f, degrees, 0f));
        }

        if (rotateright)
        {
            transform.Rotate(new Vector3(0f, -degrees, 0f));
        }

        if (rotateup)
        {
            transform.Rotate(new Vector3(degrees, 0f, 0f));
        }
    }
}
