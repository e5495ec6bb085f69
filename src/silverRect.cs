using UnityEngine;

/// <summary>
/// The size of the dialogue box.
/// </summary>
public class silverRect : MonoBehaviour
{
    // The drawn rectangle, a child of the text box. Only its scale is set here: the text box's
    // own scale is left to the open and close tweens, so the box shows at both together.
    public GameObject rect;

    public void applySize(float height, float width)
    {
        rect.transform.localScale = new Vector3(width, height, 1f);
    }
}
