// A plain stand-in for the Unity engine, which can't run here and which no registry serves. It has
// only the members that the project's scripts call, plus Engine, the host's frame loop. State is
// kept and nothing is drawn or heard: there is no renderer and no sound device.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; }

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.behaviours.Add(behaviour);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public void SetActive(bool value)
        {
            active = value;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        // A component has its object's name, as in Unity.
        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Quaternion rotation = Quaternion.identity;

        // The parent's rotation and scale are left out: a child sits at its parent's position
        // plus its own local position.
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        // As in Unity, a new parent keeps the child where it stands.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 standing = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
                position = standing;
            }
        }

        public void Rotate(Vector3 eulerAngles)
        {
            rotation = rotation.Times(Quaternion.Euler(eulerAngles));
        }

        public IEnumerator GetEnumerator()
        {
            return children.GetEnumerator();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(routine);
        }

        // Start and Update are private in the scripts, so they are found by name, as Unity does.
        internal void Call(string method)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(this, null);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        internal float waited;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// The host's side of the engine: it runs the frames and hands in the presses.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        // Each running coroutine is a stack: a yielded IEnumerator runs on top of its caller.
        private static readonly List<Stack<IEnumerator>> coroutines = new List<Stack<IEnumerator>>();

        /// <summary>
        /// Drops every behaviour and coroutine, as loading a new scene does.
        /// </summary>
        public static void Clear()
        {
            behaviours.Clear();
            coroutines.Clear();
        }

        /// <summary>
        /// Runs one frame of the given length, with the given presses down for that frame only:
        /// Start where it is due, then Update on each behaviour whose object is active, then the
        /// coroutines. Returns whether any coroutine is still running.
        /// </summary>
        public static bool RunFrame(float seconds, params KeyCode[] presses)
        {
            Time.deltaTime = seconds;
            Input.down.UnionWith(presses);

            List<MonoBehaviour> active = behaviours.FindAll(b => b.gameObject.activeInHierarchy);
            foreach (MonoBehaviour behaviour in active.FindAll(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (MonoBehaviour behaviour in active)
            {
                behaviour.Call("Update");
            }

            foreach (Stack<IEnumerator> routine in coroutines.ToArray())
            {
                if (routine.Peek().Current is WaitForSeconds wait)
                {
                    wait.waited += seconds;
                    if (wait.waited < wait.seconds)
                    {
                        continue;
                    }
                }
                Resume(routine);
            }

            Input.down.Clear();
            return coroutines.Count > 0;
        }

        internal static void StartCoroutine(IEnumerator routine)
        {
            Stack<IEnumerator> stack = new Stack<IEnumerator>();
            stack.Push(routine);
            coroutines.Add(stack);
            Resume(stack);
        }

        // Runs the coroutine up to its next wait, into nested ones and back out of them.
        private static void Resume(Stack<IEnumerator> routine)
        {
            while (routine.Count > 0)
            {
                if (!routine.Peek().MoveNext())
                {
                    routine.Pop();
                }
                else if (routine.Peek().Current is IEnumerator nested)
                {
                    routine.Push(nested);
                }
                else
                {
                    return;
                }
            }
            coroutines.Remove(routine);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        Space,
        Return,
        Mouse0
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKeyDown(string name)
        {
            return down.Contains(Enum.Parse<KeyCode>(name, true));
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return down.Contains(KeyCode.Mouse0 + button);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        private Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

        // Unity's order: about z, then x, then y.
        internal static Quaternion Euler(Vector3 e)
        {
            return Axis(0f, 1f, 0f, e.y).Times(Axis(1f, 0f, 0f, e.x)).Times(Axis(0f, 0f, 1f, e.z));
        }

        private static Quaternion Axis(float ax, float ay, float az, float degrees)
        {
            float half = degrees * (float)Math.PI / 360f;
            float s = (float)Math.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
        }

        internal Quaternion Times(Quaternion q)
        {
            return new Quaternion(
                w * q.x + x * q.w + y * q.z - z * q.y,
                w * q.y - x * q.z + y * q.w + z * q.x,
                w * q.z + x * q.y - y * q.x + z * q.w,
                w * q.w - x * q.x - y * q.y - z * q.z);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red => new Color(1f, 0f, 0f, 1f);
        public static Color green => new Color(0f, 1f, 0f, 1f);
        public static Color blue => new Color(0f, 0f, 1f, 1f);
        public static Color white => new Color(1f, 1f, 1f, 1f);
    }

    public static class Mathf
    {
        public static float Floor(float f)
        {
            return (float)Math.Floor(f);
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Light : Component
    {
        public Color color = Color.white;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AudioSource : Component
    {
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        // No sound device: a one-shot is played to no one and changes nothing.
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}
