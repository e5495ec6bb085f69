using UnityEngine;

/// <summary>
/// Sits on a child named "PingController" of each portrait, and plays the ring that marks a new
/// speaker.
/// </summary>
public class PingController : MonoBehaviour
{
    public void ping()
    {
        // Each ping starts from a point, fully opaque, whatever state the last one ended in.
        transform.localScale = new Vector3(0f, 0f, 0f);
        SpriteRenderer sprite = GetComponent<SpriteRenderer>();
        sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 1f);
        iTween.ScaleTo(gameObject, new Vector3(1f, 1f, 1f), 0.5f);
        iTween.FadeTo(gameObject, 0f, 0.5f);
    }
}
