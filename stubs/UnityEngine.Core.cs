// Stand-in for the Unity engine's value types, device and service classes (UnityEngine): math, time,
// input, screen, camera, saved prefs, application, audio, sprites, animators, the Android bridge, and
// UnityEngine.UI's Image, Text and Button.
// A plain replacement with the members that the scripts call; what a device would show or play is
// printed to standard output instead.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) : this(x, y, 0) { }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        /// <summary>
        /// Prints only x and y, with at most two decimals, unlike Unity's Vector3, which prints z
        /// as well.
        /// </summary>
        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public override string ToString() => $"rgba({r},{g},{b},{a})";
    }

    public struct Bounds
    {
        public Vector3 extents;
        /// <summary>
        /// The centre is dropped and only extents are kept, unlike Unity's Bounds, which also keeps
        /// a center.
        /// </summary>
        public Bounds(Vector3 center, Vector3 size) { extents = size * 0.5f; }
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        /// <summary>
        /// Math.Clamp throws when min is greater than max, whereas Unity's Mathf.Clamp returns a
        /// value without throwing.
        /// </summary>
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static int RoundToInt(float f) => (int)Math.Round(f, MidpointRounding.ToEven);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
        public static int Max(int a, int b) => Math.Max(a, b);
        public static float Max(float a, float b) => Math.Max(a, b);
        public static int Min(int a, int b) => Math.Min(a, b);
        public static float Min(float a, float b) => Math.Min(a, b);
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) => rng = new System.Random(seed);
        /// <summary>The max is excluded.</summary>
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
        /// <summary>The max is excluded.</summary>
        public static int Range(int min, int max) => max > min ? rng.Next(min, max) : min;
        public static Vector3 onUnitSphere
        {
            get
            {
                double z = rng.NextDouble() * 2 - 1, a = rng.NextDouble() * 2 * Math.PI, r = Math.Sqrt(1 - z * z);
                return new Vector3((float)(r * Math.Cos(a)), (float)(r * Math.Sin(a)), (float)z);
            }
        }
    }

    public static class Time
    {
        internal static float frameTime;
        public static float timeScale = 1f;
        public static float deltaTime => frameTime * timeScale;
    }

    /// <summary>The host sets the mouse each frame with SetMouse.</summary>
    public static class Input
    {
        static bool held, wasHeld;
        public static Vector3 mousePosition { get; private set; }
        public static void SetMouse(bool pressed, Vector3 position) { held = pressed; mousePosition = position; }
        internal static void EndFrame() => wasHeld = held;
        /// <summary>
        /// Any button other than 0 reads as never pressed, unlike Unity, which also reports the
        /// right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && held && !wasHeld;
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>Orthographic: the screen spans 2 * size in height and 2 * size * aspect in width.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float aspect = (float)Screen.width / Screen.height;
            var c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * orthographicSize * aspect,
                               c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
        }
    }

    /// <summary>Saved in prefs.txt under Application.persistentDataPath, read back at the first use.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> prefs;
        static string loadedFrom;
        static string FilePath => Path.Combine(Application.persistentDataPath, "prefs.txt");

        static Dictionary<string, int> Prefs
        {
            get
            {
                if (prefs != null && loadedFrom == FilePath) return prefs;
                loadedFrom = FilePath;
                prefs = File.Exists(FilePath)
                    ? File.ReadAllLines(FilePath).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                    : new Dictionary<string, int>();
                return prefs;
            }
        }

        public static int GetInt(string key) => Prefs.TryGetValue(key, out var v) ? v : 0;
        public static void SetInt(string key, int value) => Prefs[key] = value;
        /// <summary>
        /// Nothing reaches the file except through Save, so values set after the last Save are lost
        /// when the process ends, whereas Unity also writes prefs when the application quits.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Prefs.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static string persistentDataPath { get; set; } = Path.Combine(Directory.GetCurrentDirectory(), "save");
        public static void OpenURL(string url) => Debug.Log("[open url] " + url);

        /// <summary>No renderer: writes a blank placeholder file.</summary>
        public static void CaptureScreenshot(string filename)
        {
            Directory.CreateDirectory(persistentDataPath);
            File.WriteAllBytes(Path.Combine(persistentDataPath, filename), new byte[0]);
            Debug.Log("[screenshot] " + filename);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Named placeholder.</summary>
    public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }

    /// <summary>Named placeholder.</summary>
    public class Sprite : Object { public Sprite(string name) { this.name = name; } }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void PlayOneShot(AudioClip clip) => Debug.Log("[sound] " + clip?.name);
        public void Stop() { }
    }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
        public Sprite sprite;
        public Color32 color = new Color32(255, 255, 255, 255);
        public Bounds bounds;
    }

    public class Collider2D : Behaviour { }

    /// <summary>No animation system: records the state played, the speed and the triggers set.</summary>
    public class Animator : Behaviour
    {
        public float speed = 1f;
        public string state { get; private set; }
        readonly HashSet<string> triggers = new HashSet<string>();
        /// <summary>
        /// layer and normalizedTime are ignored and only the state name is kept.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) => state = stateName;
        public void SetTrigger(string name) => triggers.Add(name);
        public void ResetTrigger(string name) => triggers.Remove(name);
    }

    /// <summary>Stand-in for the Android device's Java bridge: each call is printed, as
    /// "[android] object.method(arguments)", and answers an object named after the call.</summary>
    public class AndroidJavaObject
    {
        static int count;
        readonly string id;
        public AndroidJavaObject(string className, params object[] args)
        {
            id = className + "#" + ++count;
            Log("new " + className, args);
        }
        protected AndroidJavaObject(string className) { id = className; }

        static string Log(string call, object[] args)
        {
            var text = call + "(" + string.Join(", ", args) + ")";
            Debug.Log("[android] " + text);
            return text;
        }
        static T Answer<T>(string text) =>
            typeof(T) == typeof(string) ? (T)(object)text : typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(text) : default;

        public void Call(string methodName, params object[] args) => Log(id + "." + methodName, args);
        public T Call<T>(string methodName, params object[] args) => Answer<T>(Log(id + "." + methodName, args));
        public T CallStatic<T>(string methodName, params object[] args) => Answer<T>(Log(id + "." + methodName, args));
        public T GetStatic<T>(string fieldName)
        {
            Debug.Log("[android] " + id + "." + fieldName);
            return Answer<T>(id + "." + fieldName);
        }
        public override string ToString() => id;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color32 color = new Color32(255, 255, 255, 255);
    }

    public class Text : Behaviour
    {
        public string text;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
