// Stand-in for the Unity engine (UnityEngine), which this machine lacks: only the members that
// src/ calls, plus what example/ and the tests need to load a scene and run frames of 0.02 s.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Numerics = System.Numerics;

namespace UnityEngine.UI { }

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public enum KeyCode { None, Escape }

    public class Material { public string name; }

    /// <summary>Position and rotation; eulerAngles in degrees, applied Z, then X, then Y.</summary>
    public class Transform
    {
        public Vector3 position;
        Numerics.Quaternion rotation = Numerics.Quaternion.Identity;

        public Vector3 eulerAngles
        {
            get
            {
                var q = rotation;
                float x = MathF.Asin(Math.Clamp(2 * (q.W * q.X - q.Y * q.Z), -1, 1));
                float y = MathF.Atan2(2 * (q.W * q.Y + q.X * q.Z), 1 - 2 * (q.X * q.X + q.Y * q.Y));
                float z = MathF.Atan2(2 * (q.W * q.Z + q.X * q.Y), 1 - 2 * (q.X * q.X + q.Z * q.Z));
                return new Vector3(Degrees(x), Degrees(y), Degrees(z));
            }
            set => rotation = Numerics.Quaternion.CreateFromYawPitchRoll(value.y * MathF.PI / 180, value.x * MathF.PI / 180, value.z * MathF.PI / 180);
        }

        public Vector3 up
        {
            get
            {
                var v = Numerics.Vector3.Transform(Numerics.Vector3.UnitY, rotation);
                return new Vector3(v.X, v.Y, v.Z);
            }
        }

        /// <summary>Turns by angle degrees about axis, taken in the object's own space.</summary>
        public void Rotate(Vector3 axis, float angle)
        {
            var a = Numerics.Vector3.Normalize(new Numerics.Vector3(axis.x, axis.y, axis.z));
            rotation = Numerics.Quaternion.Normalize(rotation * Numerics.Quaternion.CreateFromAxisAngle(a, angle * MathF.PI / 180));
        }

        static float Degrees(float radians)
        {
            float d = MathF.Round(radians * 180 / MathF.PI, 3) % 360;
            return d < 0 ? d + 360 : d;
        }
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    public class Collider : Component { }

    public class Rigidbody : Component { public Vector3 velocity, angularVelocity; }

    public class MeshRenderer : Component { public Material material; }

    public class Collision
    {
        public GameObject gameObject;
        public Vector3 relativeVelocity;
        public Collision(GameObject other, Vector3 relativeVelocity) { gameObject = other; this.relativeVelocity = relativeVelocity; }
    }

    public class GameObject
    {
        /// <summary>The objects of the loaded scene, in the order they were made.</summary>
        internal static readonly List<GameObject> scene = new List<GameObject>();
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform = new Transform();
        public bool activeSelf { get; private set; } = true;
        internal bool awake;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name) { this.name = name; scene.Add(this); }

        /// <summary>
        /// In this stub, Awake and OnEnable wait for Wake, which runs at the end of the scene load
        /// or on SetActive(true). Unity calls them inside AddComponent when the object is active.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        internal List<MonoBehaviour> behaviours => components.OfType<MonoBehaviour>().ToList();

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>
        /// Turning an object off calls no OnDisable here, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (value) Wake();
        }

        /// <summary>Awake the first time, then OnEnable, script by script.</summary>
        internal void Wake()
        {
            bool first = !awake;
            awake = true;
            foreach (var b in behaviours)
            {
                if (first) b.Message("Awake");
                b.Message("OnEnable");
            }
        }

        public static GameObject Find(string name) => scene.Find(o => o.activeSelf && o.name == name);

        public void SendMessage(string methodName, object value = null)
        {
            // A message that no script takes is dropped silently here, while Unity's SendMessage
            // by default logs an error when nothing receives it.
            if (!activeSelf) return;
            foreach (var b in behaviours) b.Message(methodName, value);
        }
    }

    public class MonoBehaviour : Component
    {
        internal static readonly List<(MonoBehaviour target, string method, float due, float repeat)> invokes =
            new List<(MonoBehaviour, string, float, float)>();
        internal bool started;

        public void Invoke(string methodName, float time) => invokes.Add((this, methodName, Time.time + time, 0));

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            invokes.Add((this, methodName, Time.time + time, repeatRate));

        /// <summary>Calls this script's method of that name, private or not, if it has one.</summary>
        internal void Message(string name, object value = null)
        {
            var m = GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            var p = m.GetParameters();
            m.Invoke(this, p.Length == 0 ? null : new[] { value ?? p[0].DefaultValue });
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live in memory for one run only, while Unity's PlayerPrefs are saved on the
        /// device.
        /// </summary>
        internal static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();
        public static int GetInt(string key) => values.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
        public static float time;
    }

    public static class AudioListener { public static float volume = 1; }

    public static class Input
    {
        /// <summary>The key that the player holds this frame.</summary>
        public static KeyCode held;
        public static bool GetKey(KeyCode key) => key == held;
    }

    /// <summary>
    /// This does nothing in the stub, while Unity stops the platform's activity indicator.
    /// </summary>
    public static class Handheld { public static void StopActivityIndicator() { } }

    public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

    public static class Application
    {
        public static int loadedLevel;
        /// <summary>Makes scene n's objects; the host sets it.</summary>
        public static Action<int> sceneBuilder;
        static int pending = -1;

        public static void LoadLevel(int index) => pending = index;

        /// <summary>Ends the frame: a scene load asked for in it replaces the scene now.</summary>
        public static void EndFrame()
        {
            if (pending < 0) return;
            loadedLevel = pending;
            pending = -1;
            GameObject.scene.Clear();
            MonoBehaviour.invokes.Clear();
            sceneBuilder(loadedLevel);
            foreach (var o in GameObject.scene.ToList())
                if (o.activeSelf && !o.awake) o.Wake();
        }

        /// <summary>One frame of 0.02 s scaled by Time.timeScale: Start, Update, due invokes.</summary>
        public static void RunFrame()
        {
            // Every frame here lasts a fixed 0.02 s before scaling, unlike Unity, whose frame
            // times vary.
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.time += Time.deltaTime;
            var live = GameObject.scene.Where(o => o.activeSelf).SelectMany(o => o.behaviours).ToList();
            foreach (var b in live.Where(b => !b.started))
            {
                b.started = true;
                b.Message("Start");
            }
            foreach (var b in live)
                if (b.gameObject.activeSelf) b.Message("Update");
            // The margin covers what float sums of 0.02 fall short by.
            foreach (var i in MonoBehaviour.invokes.Where(i => i.due <= Time.time + 0.001f).ToList())
            {
                MonoBehaviour.invokes.Remove(i);
                if (i.repeat > 0) MonoBehaviour.invokes.Add((i.target, i.method, i.due + i.repeat, i.repeat));
                i.target.Message(i.method);
            }
            EndFrame();
        }
    }
}
