// Stand-in for the Unity engine (namespace UnityEngine): not Unity's code. It holds only the members
// that the game's scripts, the example host and the tests call, written from those calls, and runs
// them on a frame loop in simulated time (1/60 s a frame). In place of a screen and a speaker, each
// visible or audible effect prints one line naming its object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal virtual bool Dead => destroyed;
        public virtual string name { get; set; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.Dead;
        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        /// <summary>
        /// Equals compares references only, so a destroyed object does not Equals null here, unlike
        /// Unity, where Equals agrees with ==.
        /// </summary>
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        // The object goes at the end of the frame.
        public static void Destroy(Object obj) => Engine.destroyQueue.Add((GameObject)obj);
        /// <summary>
        /// Passing a component throws InvalidCastException here, unlike Unity, which keeps that
        /// component's GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
        public static Object FindObjectOfType(Type type) => Engine.Components().FirstOrDefault(c => type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy);

        // Clones the whole hierarchy with its components; fields that point into the original's
        // hierarchy point at the clone's own objects. Awake runs on the clone at once.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Every instance field is copied, private and unserialized ones too, and arrays stay
            // shared with the original, unlike Unity, which copies only serialized fields and
            // gives the clone its own arrays. Passing a component as original throws here, whereas
            // Unity clones its GameObject.
            var map = new Dictionary<Object, Object>();
            GameObject copy = Engine.CloneTree((GameObject)(Object)original, null, map);
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform))
                    for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                        foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            f.SetValue(pair.Value, Engine.MapValue(f.GetValue(from), map));
            copy.transform.localPosition = position;
            copy.transform.rotation = rotation;
            Engine.AwakeTree(copy);
            return (T)(Object)copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept;

        public GameObject(string name)
        {
            this.name = name;
            // New objects get a RectTransform here, unlike Unity, which gives them a plain
            // Transform.
            transform = AddComponent<RectTransform>();
            Engine.roots.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Only the flag changes: no OnEnable, OnDisable or delayed Awake runs, unlike Unity.
            active = value;
            Engine.Print($"[active] {name}: {(value ? "shown" : "hidden")}");
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake is not called here, unlike Unity, which runs it during AddComponent on an
            // active object. In this stub only scene loads and Instantiate run Awake.
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

        // Active objects only.
        public static GameObject Find(string name) => Engine.All().FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        // Calls the method on each component that has it, as the activity's UnitySendMessage does.
        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (var c in components.ToArray())
            {
                var m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (m == null) continue;
                received = true;
                Engine.Invoke(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            if (!received) Engine.Print($"[message] {name} has no receiver for {methodName}");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal override bool Dead => destroyed || gameObject.destroyed;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation;

        public Transform parent { get; private set; }

        /// <summary>
        /// The local position stays as it was, unlike Unity, whose SetParent keeps the world
        /// position by default.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            if (parent != null) parent.children.Remove(this); else Engine.roots.Remove(gameObject);
            parent = newParent;
            if (newParent != null) newParent.children.Add(this); else Engine.roots.Add(gameObject);
        }

        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 offsetMin, offsetMax;
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                isEnabled = value;
                Engine.Print($"[enabled] {name} {GetType().Name}: {(value ? "on" : "off")}");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public static void print(object message) => Debug.Log(message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation
    {
        internal int scene;
        public bool allowSceneActivation = true;
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        // Loads at the end of the frame.
        public static void LoadLevel(int index) => Engine.pendingLoad = index;
        public static void LoadLevel(string name) => LoadLevel(Engine.IndexOf(name));

        // Loads once allowSceneActivation is true, at the end of a frame.
        public static AsyncOperation LoadLevelAsync(string name)
        {
            var op = new AsyncOperation { scene = Engine.IndexOf(name) };
            Engine.asyncLoads.Add(op);
            return op;
        }
    }

    // Kept in memory; the host may name a file that they are read from and that Save writes.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);

        public static void Save()
        {
            if (file != null) File.WriteAllLines(file, values.Select(p => $"{p.Key}\t{(p.Value is int ? "int" : "string")}\t{p.Value}"));
        }

        public static void Load(string path)
        {
            values.Clear();
            file = path;
            if (path == null || !File.Exists(path)) return;
            foreach (var parts in File.ReadAllLines(path).Select(l => l.Split('\t', 3)).Where(p => p.Length == 3))
                values[parts[0]] = parts[1] == "int" ? int.Parse(parts[2]) : parts[2];
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print("[log] " + message);
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout
        {
            set => Engine.Print("[screen] " + (value == SleepTimeout.NeverSleep ? "kept awake" : "may sleep"));
        }
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();
        // The upper bound is excluded.
        public static int Range(int min, int max) => source.Next(min, max);
    }

    public static class Mathf
    {
        public static float MoveTowards(float current, float target, float maxDelta) =>
            Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Quaternion
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        bool muted;

        public bool isPlaying { get; private set; }

        public bool mute
        {
            get => muted;
            set { muted = value; Engine.Print($"[sound] {name}: {(value ? "muted" : "unmuted")}"); }
        }

        public void Play()
        {
            isPlaying = true;
            Engine.Print($"[sound] {name} plays{(muted ? " (muted)" : "")}");
        }

        public void Stop()
        {
            isPlaying = false;
            Engine.Print($"[sound] {name} stops");
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools;

        public void Play(string stateName) => Engine.Print($"[animation] {name}: {stateName}");
        /// <summary>
        /// Layer and normalizedTime are ignored here, whereas Unity starts the state at that time
        /// on that layer.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) => Play(stateName);

        public void SetBool(string parameter, bool value)
        {
            (bools ??= new Dictionary<string, bool>())[parameter] = value;
            Engine.Print($"[animation] {name}: {parameter} = {value}");
        }

        public bool GetBool(string parameter) => bools != null && bools.TryGetValue(parameter, out var v) && v;
    }

    public class ParticleSystem : Component
    {
        public void Play() => Engine.Print($"[particles] {name} play");
    }

    /// <summary>
    /// Camera.main returns any camera on an active object, with no MainCamera tag check, unlike
    /// Unity.
    /// </summary>
    public class Camera : Behaviour
    {
        // The scene's active camera.
        public static Camera main => (Camera)Object.FindObjectOfType(typeof(Camera));
    }

    // The host's side of the stand-in: the build list, scene loads and the frame loop.
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double resumeAt;
            public int frame;
        }

        public static readonly List<(string name, Action build)> Scenes = new List<(string, Action)>();
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        internal static readonly List<AsyncOperation> asyncLoads = new List<AsyncOperation>();
        internal static int pendingLoad = -1;
        static readonly List<Routine> routines = new List<Routine>();
        static readonly HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();
        static int frame;
        static bool quiet;

        static double Now => frame / 60.0;

        internal static void Print(string line)
        {
            if (!quiet) Console.WriteLine(line);
        }

        internal static IEnumerable<GameObject> All() => roots.ToList().SelectMany(Tree);
        static IEnumerable<GameObject> Tree(GameObject g) => new[] { g }.Concat(g.transform.children.SelectMany(c => Tree(c.gameObject)));
        internal static IEnumerable<Component> Components() => All().SelectMany(g => g.components.ToList());
        internal static int IndexOf(string name) => Scenes.FindIndex(s => s.name == name);

        // Prefabs are kept outside the scene: Find does not see them and they get no Awake.
        public static GameObject Prefab(GameObject root)
        {
            roots.Remove(root);
            return root;
        }

        // Loads scene 0; each test starts here too, from a world with nothing in it.
        public static void LoadFirst()
        {
            foreach (var g in roots.ToList()) Kill(g);
            routines.Clear();
            destroyQueue.Clear();
            asyncLoads.Clear();
            pendingLoad = -1;
            frame = 0;
            Load(0, true);
        }

        public static void Wait(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 60); i > 0; i--) Frame();
        }

        // A tap reaches onClick only when the Button is enabled and its object active.
        public static void Tap(string name)
        {
            var button = GameObject.Find(name)?.GetComponent<UI.Button>();
            if (button == null) Print($"[tap] no active button {name}");
            else if (!button.enabled) Print($"[tap] {name} is disabled: tap ignored");
            else button.onClick.Invoke();
            Frame();
        }

        public static void Frame()
        {
            frame++;
            foreach (var b in Components().OfType<MonoBehaviour>().ToList())
            {
                if (b == null || !b.enabled || !b.gameObject.activeInHierarchy) continue;
                if (started.Add(b) && Call(b, "Start") is IEnumerator routine) b.StartCoroutine(routine);
                Call(b, "Update");
            }
            foreach (var r in routines.ToList())
            {
                // Coroutines stop only when their owner is destroyed, unlike Unity, which also
                // stops them when the owner's GameObject is deactivated.
                if (r.owner == null) routines.Remove(r);
                else if (r.frame < frame && Now >= r.resumeAt - 1e-9 && !Step(r)) routines.Remove(r);
            }
            foreach (var g in destroyQueue.ToList()) Kill(g);
            destroyQueue.Clear();
            var async = asyncLoads.FirstOrDefault(op => op.allowSceneActivation);
            if (pendingLoad >= 0) Load(pendingLoad, false);
            else if (async != null) Load(async.scene, false);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            if (Step(r)) routines.Add(r);
        }

        static bool Step(Routine r)
        {
            if (!r.body.MoveNext()) return false;
            r.frame = frame;
            r.resumeAt = r.body.Current is WaitForSeconds w ? Now + w.seconds : 0;
            return true;
        }

        // Destroys every object not kept, builds the scene, runs Awake, then OnLevelWasLoaded.
        static void Load(int index, bool first)
        {
            pendingLoad = -1;
            asyncLoads.Clear();
            foreach (var g in roots.Where(g => !g.kept).ToList()) Kill(g);
            Application.loadedLevel = index;
            Print($"[scene] {index} {Scenes[index].name} loaded");
            quiet = true;
            Scenes[index].build();
            quiet = false;
            foreach (var g in roots.ToList()) AwakeTree(g);
            if (!first)
                foreach (var b in Components().OfType<MonoBehaviour>().ToList()) Call(b, "OnLevelWasLoaded", index);
        }

        /// <summary>
        /// Destroyed objects get no OnDestroy call here, unlike Unity.
        /// </summary>
        static void Kill(GameObject g)
        {
            foreach (var o in Tree(g)) o.destroyed = true;
            if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
            roots.Remove(g);
            routines.RemoveAll(r => r.owner == null);
        }

        internal static void AwakeTree(GameObject root)
        {
            // Awake also runs for objects that are inactive, unlike Unity, which defers it until
            // they are first activated.
            foreach (var b in Tree(root).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
                if (awoken.Add(b)) Call(b, "Awake");
        }

        static object Call(MonoBehaviour b, string method, params object[] args)
        {
            var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null);
            return m == null ? null : Invoke(b, m, args);
        }

        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        internal static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name) { active = original.active };
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = copy;
                copy.components.Add(n);
                map[c] = n;
            }
            if (parent != null) copy.transform.SetParent(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            foreach (Transform child in original.transform) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        internal static object MapValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            if (value is List<GameObject> list) return list.Select(g => (GameObject)MapValue(g, map)).ToList();
            if (value is UnityEvent e) return e.Copy();
            return value;
        }
    }
}
