// Stand-in for the Unity engine (namespace UnityEngine): only the members the game's scripts and
// the example's scene building use. No rendering, physics, audio or animation devices: those
// values are kept as plain fields, and sound and animation write one line to standard output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>The first T, in creation order, on an object active in hierarchy.</summary>
        public static T FindObjectOfType<T>() where T : Object =>
            Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only sets the flag; Unity also runs OnEnable or OnDisable on the object's scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity calls Awake on a component of an active object as it is added; this stub does
            // not.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Calls the named method with that value on each MonoBehaviour of the object.</summary>
        public void SendMessage(string methodName, object value)
        {
            // A method no script has is skipped silently here; Unity's default logs an error that
            // the message has no receiver.
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.Call(methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Runs the body at once up to its first yield; the frames resume it.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(routine);
            if (!coroutine.done)
            {
                Host.coroutines.Add(coroutine);
            }
            return coroutine;
        }

        /// <summary>Calls the named method after time seconds of scaled time.</summary>
        public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Host.scaledTime + time));

        public static void print(object message) => Debug.Log(message);

        internal void Call(string methodName, params object[] args) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    public class Transform : Component
    {
        Vector3 euler;
        /// <summary>
        /// A plain world position: moving a parent does not move its children here, unlike Unity.
        /// </summary>
        public Vector3 position;
        public Transform parent;

        public Quaternion rotation
        {
            get => new Quaternion { eulerAngles = euler };
            set => eulerAngles = value.eulerAngles;
        }

        /// <summary>Angles are kept in [0, 360), as the engine reports them.</summary>
        public Vector3 eulerAngles
        {
            get => euler;
            set => euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        public Vector3 localEulerAngles
        {
            // Returns the world angles; Unity's are relative to the parent.
            get => eulerAngles;
            set => eulerAngles = value;
        }

        /// <summary>Moves along the object's own facing (roll, then pitch, then yaw).</summary>
        public void Translate(Vector3 translation)
        {
            const float toRadians = MathF.PI / 180f;
            var turn = System.Numerics.Quaternion.CreateFromYawPitchRoll(euler.y * toRadians, euler.x * toRadians, euler.z * toRadians);
            var move = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(translation.x, translation.y, translation.z), turn);
            position = position + new Vector3(move.X, move.Y, move.Z);
        }

        /// <summary>
        /// Matches only a direct child by exact name; Unity also takes a path such as "A/B".
        /// </summary>
        public Transform FindChild(string name) =>
            Host.objects.FirstOrDefault(o => o.transform.parent == this && o.name == name)?.transform;

        static float Wrap(float angle) => (angle % 360f + 360f) % 360f;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    /// <summary>A rotation, held as Euler angles.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static string loadedLevelName { get; private set; }

        /// <summary>Records the name and ends the current scene; the host builds the next one.</summary>
        public static void LoadLevel(string name)
        {
            // Ends the scene at once; Unity completes the load in the next frame.
            loadedLevelName = name;
            Host.EndScene();
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Coroutine
    {
        readonly IEnumerator routine;
        internal long frame;
        internal double resumeAt;
        internal bool done;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
            Step();
        }

        /// <summary>Runs to the next yield: null resumes next frame, WaitForSeconds after that much scaled time.</summary>
        internal void Step()
        {
            frame = Host.frame;
            done = !routine.MoveNext();
            // Any yield other than WaitForSeconds, a yielded coroutine included, resumes next
            // frame; Unity waits for a yielded coroutine to finish.
            resumeAt = Host.scaledTime + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
        }
    }

    public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public float drag;
        public RigidbodyConstraints constraints;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
    }

    public class Collider : Component { }

    public class Animator : Behaviour { }

    public class Animation : Behaviour
    {
        public void Play(string animation) => Debug.Log($"[animation] {gameObject.name} plays {animation}");
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Debug.Log($"[audio] {gameObject.name} plays {clip.name}");
    }

    public class AudioClip : Object { }

    public class AnimationClip : Object { }

    public class Sprite : Object { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}
