// Stand-in for the Unity engine's player loop, time, input, scenes, resources, save path, log and
// JSON: it runs the game's scripts frame by frame. Engine is the stand-in's own door for the host
// (example/): register scenes and prefabs, load a scene, run a frame with the keys held.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<(Object target, double due)> doomed = new List<(Object, double)>();
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();
        internal static Vector3 mouse;
        internal static int frame;
        static bool building;
        static string nextScene;

        public static string SceneName { get; private set; }
        /// <summary>The scene's objects that are active in the hierarchy.</summary>
        public static IEnumerable<GameObject> Live => objects.Where(o => o.activeInHierarchy).ToList();

        public static void AddScene(string name, Action build) => scenes[name] = build;

        /// <summary>Takes an object and all below it out of the scene: it gets no messages and is found by no query.</summary>
        public static GameObject Prefab(GameObject prefab)
        {
            foreach (var o in Tree(prefab)) { o.isPrefab = true; objects.Remove(o); }
            return prefab;
        }
        public static void Register(string path, GameObject prefab) => Resources.prefabs[path] = Prefab(prefab);

        public static void LoadScene(string name)
        {
            foreach (var o in objects.ToList()) Kill(o);
            routines.Clear(); invokes.Clear(); doomed.Clear(); DG.Tweening.Tween.running.Clear();
            SceneName = name;
            building = true;
            scenes[name]();
            building = false;
            foreach (var o in objects.ToList()) Awake(o);
        }

        public static void Frame(IEnumerable<KeyCode> held, Vector3 mousePosition)
        {
            frame++;
            lastKeys = keys;
            keys = new HashSet<KeyCode>(held);
            mouse = mousePosition;
            Time.deltaTime = Time.FrameTime * Time.timeScale;
            Time.real += Time.FrameTime;
            Time.scaled += Time.deltaTime;
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.scaled + 1e-6)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                Send("FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
            }
            Send("Update");
            foreach (var invoke in invokes.Where(i => i.due <= Time.scaled + 1e-6).ToList())
            {
                invokes.Remove(invoke);
                if (Alive(invoke.owner)) Call(invoke.owner, invoke.method);
            }
            foreach (var routine in routines.ToList())
            {
                if (!Alive(routine.owner)) routines.Remove(routine);
                else if (routines.Contains(routine) && routine.Ready) routine.Step();
            }
            DG.Tweening.Tween.UpdateAll();
            foreach (var doom in doomed.Where(d => d.due <= Time.scaled + 1e-6).ToList())
            {
                doomed.Remove(doom);
                if (doom.target is GameObject o) Kill(o);
                else if (doom.target is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
            }
            if (nextScene != null) { var name = nextScene; nextScene = null; LoadScene(name); }
        }

        internal static void RequestScene(string name) => nextScene = name;
        internal static void Destroy(Object target, float t) => doomed.Add((target, Time.scaled + t));

        internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Clone(original, null, map);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            // Fields of the copy that point inside the original point to the copy's own parts.
            foreach (var component in map.Values.OfType<MonoBehaviour>())
                for (var type = component.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (field.GetValue(component) is Object target && map.TryGetValue(target, out var inside))
                            field.SetValue(component, inside);
            Awake(copy);
            return copy;
        }

        static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.localEulerAngles = original.transform.localEulerAngles;
            if (!original.activeSelf) copy.SetActive(false);
            foreach (var component in original.components.Skip(1))
            {
                var clone = (Component)component.MemberwiseCopy();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour) behaviour.awoken = behaviour.started = false;
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (var child in original.transform.children) Clone(child.gameObject, copy.transform, map);
            return copy;
        }

        internal static void ActiveChanged(GameObject target)
        {
            if (target.activeInHierarchy) Awake(target);
            StopDeadRoutines();
        }

        static void Awake(GameObject target)
        {
            if (building || target.isPrefab || !target.activeInHierarchy) return;
            foreach (var o in Tree(target).Where(o => o.activeInHierarchy).ToList())
                foreach (var behaviour in o.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
                {
                    behaviour.awoken = true;
                    Call(behaviour, "Awake");
                }
        }

        static void Kill(GameObject target)
        {
            foreach (var o in Tree(target))
            {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
                objects.Remove(o);
            }
            target.transform.parent = null;
            StopDeadRoutines();
        }

        static List<GameObject> Tree(GameObject root)
            => root.transform.children.SelectMany(c => Tree(c.gameObject)).Prepend(root).ToList();

        /// <summary>A routine or an Invoke stops when its object is deactivated or destroyed.</summary>
        static void StopDeadRoutines()
        {
            routines.RemoveAll(r => !Alive(r.owner));
            invokes.RemoveAll(i => !Alive(i.owner));
        }

        static bool Alive(MonoBehaviour behaviour) => behaviour != null && behaviour.gameObject.activeInHierarchy;

        /// <summary>Start goes once to each live behaviour that has not had it, then the message to all.</summary>
        static void Send(string message)
        {
            var behaviours = Live.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.awoken).ToList();
            foreach (var b in behaviours.Where(b => !b.started).ToList())
                if (b.enabled && Alive(b)) { b.started = true; Call(b, "Start"); }
            foreach (var b in behaviours)
                if (b.started && b.enabled && Alive(b)) Call(b, message);
        }

        /// <summary>Calls a message by name, private or public, on the class or a base class.</summary>
        static void Call(MonoBehaviour target, string name)
        {
            var type = target.GetType();
            if (!methods.TryGetValue((type, name), out var method))
            {
                for (var t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                methods[(type, name)] = method;
            }
            try { method?.Invoke(target, null); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        /// <summary>As in Unity, an exception in a script is logged and the frame goes on.</summary>
        internal static void Report(Exception e)
            => Console.Error.WriteLine($"{e.GetType().Name}: {e.Message} {e.StackTrace?.Split('\n').FirstOrDefault()?.Trim()}");
    }

    public static class Time
    {
        internal const float FrameTime = 0.02f;
        internal static double scaled, real, fixedTime;
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime => 0.02f;
        public static float realtimeSinceStartup => (float)real;
    }

    public enum KeyCode { LeftArrow, RightArrow, UpArrow, DownArrow, LeftShift, Z, X, Mouse0 }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key) && !Engine.lastKeys.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !Engine.keys.Contains(key) && Engine.lastKeys.Contains(key);
        public static float GetAxis(string axisName)
            => axisName == "Horizontal" ? (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0) : 0;
        public static Vector3 mousePosition => Engine.mouse;
        public static bool GetMouseButton(int button) => button == 0 && GetKey(KeyCode.Mouse0);
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        public static T Load<T>(string path) where T : Object => prefabs.TryGetValue(path, out var prefab) ? prefab as T : null;
    }

    public static class Application
    {
        /// <summary>The folder of the save file: the current folder unless the host sets another.</summary>
        public static string persistentDataPath { get; set; } = Directory.GetCurrentDirectory();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static float RandomRange(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is built at the end of the frame, after the old scene's objects are gone.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
    }
}

namespace UnityEngine.Events
{
    /// <summary>Only here so that the namespace exists; the scripts name it but use none of it.</summary>
    public class UnityEvent { }
}
