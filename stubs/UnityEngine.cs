// A plain stand-in for the Unity engine, not Unity itself: only the members that src/ and the
// example use, on one screen-space canvas (units are pixels), a virtual clock and a frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
    }

    public static class Mathf
    {
        public static int Clamp(int v, int min, int max) => Math.Clamp(v, min, max);
        /// <summary>
        /// Math.Clamp throws when min exceeds max, where Unity's Mathf.Clamp returns a value
        /// instead.
        /// </summary>
        public static float Clamp(float v, float min, float max) => Math.Clamp(v, min, max);
    }

    public static class Time
    {
        /// <summary>
        /// In Unity this is wall-clock time; here it follows the virtual clock that Engine.Frame
        /// advances.
        /// </summary>
        public static float realtimeSinceStartup => (float)Engine.now;
    }

    public class WaitForSecondsRealtime
    {
        public float seconds;
        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
    }

    public static class Input
    {
        /// <summary>
        /// A plain settable field here; in Unity, Input.mousePosition is read-only.
        /// </summary>
        public static Vector3 mousePosition;
    }

    public static class Application
    {
        public static bool hasQuit;
        /// <summary>
        /// In Unity, Quit closes the player; here it only sets hasQuit.
        /// </summary>
        public static void Quit() => hasQuit = true;
    }

    public class GameObject
    {
        public bool activeSelf = true;
        public List<Component> components = new List<Component>();

        public GameObject()
        {
            AddComponent<RectTransform>();
            Engine.objects.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
    }

    public class Component
    {
        public GameObject gameObject;
        public RectTransform transform => gameObject.GetComponent<RectTransform>();
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get => position; set => position = value; }
    }

    public class MonoBehaviour : Component
    {
        public bool started;
        public void StartCoroutine(IEnumerator routine) => Engine.Step(routine);
    }

    // A box of the given size centred on its object.
    public class Collider2D : Component
    {
        public Vector2 size;

        public bool Holds(Vector3 p) =>
            Math.Abs(p.x - transform.position.x) <= size.x / 2 && Math.Abs(p.y - transform.position.y) <= size.y / 2;
    }

    // An orthographic camera of size 5 on a 1920 x 1080 screen: 108 pixels a world unit.
    public class Camera : Component
    {
        public static Camera main => Engine.All<Camera>().FirstOrDefault();

        public Vector3 ScreenToWorldPoint(Vector3 p) =>
            transform.position + new Vector3((p.x - 960) / 108, (p.y - 540) / 108, p.z);
    }

    public class Animator : Component
    {
        public Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public string trigger;
        public void SetBool(string name, bool value) => bools[name] = value;
        public void SetTrigger(string name) => trigger = name;
    }

    public class AudioClip
    {
        public string name;
    }

    public class AudioSource : Component
    {
        public bool isPlaying;
        public AudioClip oneShot;
        public double start; // when Play last (re)started the clip
        public void Play() => (isPlaying, start) = (true, Engine.now);
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => oneShot = clip;
    }

    // The player's loop, not a Unity API: one Frame call is one frame of the given length.
    public static class Engine
    {
        public static double now;
        public static List<GameObject> objects = new List<GameObject>();
        public static List<(IEnumerator routine, double until)> waits = new List<(IEnumerator, double)>();

        public static List<T> All<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();

        public static void Step(IEnumerator routine)
        {
            if (routine.MoveNext())
                waits.Add((routine, now + ((routine.Current as WaitForSecondsRealtime)?.seconds ?? 0)));
        }

        static void Call(object target, string name, params object[] args) =>
            target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);

        /// <summary>
        /// Unlike Unity, OnTriggerStay2D fires for any two active colliders where one box holds the
        /// other's position, with no Rigidbody2D or isTrigger needed.
        /// </summary>
        public static void Frame(float seconds)
        {
            now += seconds;
            foreach (var b in All<MonoBehaviour>().Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            var colliders = All<Collider2D>();
            foreach (var box in colliders)
                foreach (var other in colliders.Where(o => o != box && box.Holds(o.transform.position)))
                    foreach (var b in box.gameObject.components.OfType<MonoBehaviour>())
                        Call(b, "OnTriggerStay2D", other);
            foreach (var b in All<MonoBehaviour>())
                Call(b, "Update");
            foreach (var w in waits.ToArray())
                if (w.until <= now + 1e-6 && waits.Remove(w))
                    Step(w.routine);
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float value;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        // The scenes in the build, each with the host's builder.
        public static Dictionary<string, Action> build = new Dictionary<string, Action>();
        static Scene active;

        public static Scene GetActiveScene() => active;

        /// <summary>
        /// Loading is immediate here; Unity's LoadScene completes only on the next frame.
        /// </summary>
        public static void LoadScene(string name)
        {
            if (!build.ContainsKey(name))
            {
                Console.Error.WriteLine($"Scene '{name}' is not in the build: it can't be loaded.");
                return;
            }
            Engine.objects.Clear();
            Engine.waits.Clear();
            active.name = name;
            build[name]();
        }
    }
}

namespace UnityEngine.Video
{
    // Plays its clip from its creation; paused once the clip's length has run.
    public class VideoPlayer : Component
    {
        public double length;
        public double start = Engine.now;
        public bool isPaused => Engine.now - start >= length - 1e-6;
    }
}
