// A small working replacement for the iTween tween library, which no registry serves. It has only
// the calls that screencontroller makes, and does their work over frame time: each tween is
// linear, and a time of 0 takes effect in the next frame.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs as a behaviour on the object it tweens, so a tween on an inactive object waits until the
/// object is active again, as the frame loop updates only active objects.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear
    }

    private class Tween
    {
        public float time;
        public float elapsed;
        // Reads the start value when the tween first runs, and gives the step that sets the
        // value at a fraction of the way.
        public Func<Action<float>> begin;
        public Action<float> step;
    }

    // One tween of each kind on this object: a new one of the same kind replaces the running one.
    private readonly Dictionary<string, Tween> tweens = new Dictionary<string, Tween>();

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        Add(target, "scale", time, () =>
        {
            Vector3 from = target.transform.localScale;
            return f => target.transform.localScale = from + (scale - from) * f;
        });
    }

    /// <summary>
    /// Moves the "x" or "y" of position to the given value; an axis that is not given stays.
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Add(target, "move", Convert.ToSingle(args["time"]), () =>
        {
            Vector3 from = target.transform.position;
            Vector3 to = new Vector3(args.ContainsKey("x") ? Convert.ToSingle(args["x"]) : from.x, args.ContainsKey("y") ? Convert.ToSingle(args["y"]) : from.y, from.z);
            return f => target.transform.position = from + (to - from) * f;
        });
    }

    public static void FadeTo(GameObject target, float alpha, float time)
    {
        SpriteRenderer renderer = target.GetComponent<SpriteRenderer>();
        Add(target, "fade", time, () =>
        {
            float from = renderer.color.a;
            return f => renderer.color = new Color(renderer.color.r, renderer.color.g, renderer.color.b, from + (alpha - from) * f);
        });
    }

    public static void AudioTo(GameObject target, Hashtable args)
    {
        AudioSource source = target.GetComponent<AudioSource>();
        float volume = Convert.ToSingle(args["volume"]);
        Add(target, "audio", Convert.ToSingle(args["time"]), () =>
        {
            float from = source.volume;
            return f => source.volume = from + (volume - from) * f;
        });
    }

    public static void Stop(GameObject target)
    {
        target.GetComponent<iTween>()?.tweens.Clear();
    }

    private static void Add(GameObject target, string kind, float time, Func<Action<float>> begin)
    {
        iTween tweener = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
        tweener.tweens[kind] = new Tween { time = time, begin = begin };
    }

    void Update()
    {
        foreach (KeyValuePair<string, Tween> pair in new List<KeyValuePair<string, Tween>>(tweens))
        {
            Tween tween = pair.Value;
            tween.step = tween.step ?? tween.begin();
            tween.elapsed += Time.deltaTime;
            float f = tween.time <= 0f ? 1f : Math.Min(1f, tween.elapsed / tween.time);
            tween.step(f);
            if (f >= 1f)
            {
                tweens.Remove(pair.Key);
            }
        }
    }
}
