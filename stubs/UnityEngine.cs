// Stand-in for the Unity engine's scene objects and player loop (UnityEngine): a plain replacement,
// not the engine, with only the members that the scripts call and the few that the example (which
// plays the engine's part) and the tests need. Lifecycle messages are found by name, as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Marks a private field that Instantiate copies, as the engine's serializer does.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;
        static readonly List<Object> toDestroy = new List<Object>();

        /// <summary>Destroys a game object at the end of the frame; it then compares equal to null.</summary>
        public static void Destroy(Object obj) { if (!(obj is null)) toDestroy.Add(obj); }

        internal static void DestroyPending()
        {
            var list = toDestroy.ToArray();
            toDestroy.Clear();
            foreach (var go in list.OfType<GameObject>())
            {
                if (go == null) continue;
                go.destroyed = true;
                Engine.Refresh(go);
                if (go.transform.parent is null) Engine.roots.Remove(go); else go.transform.parent.children.Remove(go.transform);
                foreach (var t in go.GetComponentsInChildren<Transform>(true)) { t.gameObject.destroyed = true; foreach (var x in t.gameObject.components) x.destroyed = true; }
            }
        }

        /// <summary>Copies a prefab with its children and the serialized fields of its components into
        /// the scene; references inside the copied hierarchy point at the copies.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>();
            var copy = Clone((GameObject)original, null, map);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            Engine.roots.Add(copy);
            Engine.Refresh(copy);
            return copy;
        }

        static GameObject Clone(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, src.transform.GetType()) { tag = src.tag };
            go.activeSelf = src.activeSelf;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localScale = src.transform.localScale;
            if (parent != null) go.transform.SetParent(parent);
            foreach (var c in src.components.Skip(1))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(n);
                map[c] = n;
            }
            foreach (var child in src.transform.children) Clone(child.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (var t = from.GetType(); t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    var v = f.GetValue(from);
                    if (v is IList list && v.GetType().IsGenericType)
                    {
                        var l = (IList)Activator.CreateInstance(v.GetType());
                        foreach (var e in list) l.Add(e != null && map.TryGetValue(e, out var m) ? m : e);
                        v = l;
                    }
                    else if (v != null && map.TryGetValue(v, out var mapped)) v = mapped;
                    f.SetValue(to, v);
                }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && this == null;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf { get; internal set; } = true;
        internal readonly List<Component> components = new List<Component>();

        /// <summary>A Transform type among the components (RectTransform) becomes the transform.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            var tt = components.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
            Attach(transform = (Transform)Activator.CreateInstance(tt, true));
            foreach (var t in components) if (t != tt) Attach((Component)Activator.CreateInstance(t, true));
        }

        internal void Attach(Component c) { c.gameObject = this; components.Add(c); }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            Attach(c);
            Engine.Refresh(this);
            return c;
        }

        public bool activeInHierarchy =>
            activeSelf && !destroyed && (transform.parent is null ? Engine.roots.Contains(this) : transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            Engine.Refresh(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>Depth first from this object; only active objects unless includeInactive.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }
        static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            found.AddRange(go.components.OfType<T>());
            foreach (var c in go.transform.children) Collect(c.gameObject, includeInactive, found);
        }
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        /// <summary>Active scene objects only; null when none.</summary>
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.AllActive().Where(g => g.tag == tag).ToArray();

        /// <summary>An active object by name, or by the end of its path, such as "GameOver/Retry".</summary>
        public static GameObject Find(string name)
        {
            var parts = name.Split('/');
            return Engine.AllActive().FirstOrDefault(g =>
            {
                var t = g.transform;
                for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
                    if (t is null || t.name != parts[i]) return false;
                return true;
            });
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal bool awoken, running, started;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        [SerializeField] bool isEnabled = true;
        public bool enabled { get => isEnabled; set { isEnabled = value; Engine.Refresh(this); } }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Debug.Log(message);
    }

    /// <summary>Position is the parent's position plus the local one; rotation and scale of parents
    /// are not applied.</summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform is null ? value : value - parentTransform.position;
        }
        public Transform parent => parentTransform;
        public void SetParent(Transform p)
        {
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
        }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public void Translate(Vector3 translation) => position += translation;
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    /// <summary>The player loop: the host (the example) loads a scene and runs frames; Awake, OnEnable,
    /// OnDisable, Start and Update reach the scripts here. Not part of the engine's scripting API.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Replaces the scene: the old objects are destroyed (their OnDisable runs), the new
        /// roots are added, every Awake and OnEnable of active objects runs, then every Start.</summary>
        public static void Load(params GameObject[] scene)
        {
            foreach (var go in roots.ToArray()) Object.Destroy(go);
            Object.DestroyPending();
            roots.AddRange(scene);
            foreach (var go in scene) Refresh(go);
            StartAll();
        }

        /// <summary>One frame of dt seconds: pending Starts, every Update, then the destroys.</summary>
        public static void Frame(float dt)
        {
            Time.frameTime = dt;
            StartAll();
            foreach (var c in Running()) if (c.running && c.started) Send(c, "Update");
            Object.DestroyPending();
            Input.EndFrame();
        }

        /// <summary>Calls a script method as a button's click or a clip's event does, then ends the frame's
        /// destroys.</summary>
        public static void Invoke(MonoBehaviour target, MethodInfo method, object[] args)
        {
            Call(target, method, args);
            Object.DestroyPending();
        }

        static void StartAll()
        {
            foreach (var c in Running()) if (c.running && !c.started) { c.started = true; Send(c, "Start"); }
        }

        static List<Component> Running() => AllActive().SelectMany(g => g.components).Where(c => c.running).ToList();

        /// <summary>The active scene objects, depth first.</summary>
        public static IEnumerable<GameObject> AllActive() =>
            roots.ToArray().SelectMany(r => r.GetComponentsInChildren<Transform>()).Select(t => t.gameObject);

        internal static void Refresh(GameObject go)
        {
            foreach (var c in go.components.ToArray()) Refresh(c);
            foreach (var t in go.transform.children.ToArray()) Refresh(t.gameObject);
        }

        /// <summary>Awake on the object's first activation, even for a disabled script; OnEnable and
        /// OnDisable whenever the script starts or stops running.</summary>
        internal static void Refresh(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            if (!c.awoken && !c.destroyed && c.gameObject.activeInHierarchy) { c.awoken = true; Send(c, "Awake"); }
            bool run = c.awoken && !c.destroyed && mb.enabled && c.gameObject.activeInHierarchy;
            if (run == c.running) return;
            c.running = run;
            Send(c, run ? "OnEnable" : "OnDisable");
        }

        static void Send(Component c, string message)
        {
            var key = (c.GetType(), message);
            if (!messages.TryGetValue(key, out var m))
                messages[key] = m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (m != null) Call(c, m, null);
        }

        /// <summary>As in the engine, an exception in a script is logged and the loop goes on.</summary>
        static void Call(Component c, MethodInfo m, object[] args)
        {
            try { m.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.Log("Exception in " + c.GetType().Name + "." + m.Name + ": " + e.InnerException); }
        }
    }
}
