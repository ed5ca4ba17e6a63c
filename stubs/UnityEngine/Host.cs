// Plain stand-in of the Unity engine (no renderer): the player loop that a host program runs. It
// keeps the scene's objects, calls the scripts' messages by name (Awake, OnEnable, Start,
// FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy), steps coroutines, InvokeRepeating, physics and
// visibility with a fixed time step, destroys at the end of the frame and loads the scenes that the
// host registers as code.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> live = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, KeyValuePair<int, Action>> scenes = new Dictionary<string, KeyValuePair<int, Action>>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        static string pendingScene;
        static AsyncOperation pendingOperation;
        static bool loading = true;

        /// <summary>True once Application.Quit was called; Run stops.</summary>
        public static bool QuitRequested { get; internal set; }
        /// <summary>Called at the start of each frame with the game time, where the device's input is set.</summary>
        public static event Action<float> BeforeFrame;
        public static string PrefsPath = "PlayerPrefs.txt";
        public static string ResourcesPath = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");

        public static void RegisterScene(string name, int index, Action build) { scenes[name] = new KeyValuePair<int, Action>(index, build); }

        /// <summary>Creates an asset (a prefab): it never runs and outlives scene loads.</summary>
        public static GameObject Prefab(string name) { var go = new GameObject(name); go.asset = true; return go; }

        public static void Run(float seconds)
        {
            float end = Time.time + seconds;
            while (Time.time < end - 1e-4f && !QuitRequested) Frame();
        }

        public static void Frame()
        {
            Time.time += Time.deltaTime;
            BeforeFrame?.Invoke(Time.time);
            // FixedUpdate runs exactly once per frame here, on the same time step as Update,
            // whereas Unity runs it zero or more times per frame to keep pace with its fixed time
            // step.
            Phase("FixedUpdate");
            Physics2D.Step();
            Phase("Update");
            foreach (Component c in live.ToArray())
                if (c is MonoBehaviour mb && mb.invocations.Count > 0 && !mb.destroyed && mb.gameObject.activeInHierarchy) mb.RunInvocations();
            foreach (Coroutine co in coroutines.ToArray()) co.Step();
            coroutines.RemoveAll(co => co.done);
            Phase("LateUpdate");
            Renderer.UpdateVisibility();
            Camera.RenderImageEffects();
            EndOfFrame();
        }

        static void EndOfFrame()
        {
            foreach (KeyValuePair<Object, float> pair in toDestroy.ToArray())
                if (pair.Value <= Time.time + 1e-5f) { toDestroy.Remove(pair); DestroyNow(pair.Key); }
            Input.EndFrame();
            live.RemoveAll(c => c.destroyed);
            objects.RemoveAll(o => o.destroyed);
            if (pendingScene != null)
            {
                string scene = pendingScene;
                AsyncOperation op = pendingOperation;
                pendingScene = null;
                pendingOperation = null;
                LoadScene(scene);
                if (op != null) op.isDone = true;
            }
        }

        public static void LoadScene(string name)
        {
            KeyValuePair<int, Action> scene;
            if (!scenes.TryGetValue(name, out scene))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it is not in the build settings.");
                return;
            }
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.asset && !go.keepOnLoad) DestroyNow(go);
            objects.RemoveAll(o => o.destroyed);
            Application.loadedLevel = scene.Key;
            Application.loadedLevelName = name;
            loading = true;
            try { scene.Value(); }
            finally { loading = false; }
            foreach (GameObject go in objects.ToArray()) Activate(go);
        }

        internal static void RequestLoad(string name, AsyncOperation op)
        {
            if (!scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it is not in the build settings.");
                return;
            }
            pendingScene = name;
            pendingOperation = op;
        }

        internal static string SceneName(int index)
        {
            foreach (KeyValuePair<string, KeyValuePair<int, Action>> s in scenes) if (s.Value.Key == index) return s.Key;
            return "#" + index;
        }

        /// <summary>Destroys every object, assets too, and starts time again at zero (for a new run in the same process).</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            objects.Clear();
            live.Clear();
            coroutines.Clear();
            toDestroy.Clear();
            pendingScene = null;
            QuitRequested = false;
            Time.time = 0f;
            BeforeFrame = null;
            Input.Clear();
            PlayerPrefs.Reload();
            Physics2D.Clear();
            loading = true;
        }

        internal static void Register(GameObject go) { objects.Add(go); }
        internal static IEnumerable<GameObject> SceneObjects() { foreach (GameObject go in objects.ToArray()) if (!go.destroyed && !go.isAsset) yield return go; }
        internal static IEnumerable<Component> AllComponents() { foreach (Component c in live.ToArray()) if (!c.destroyed) yield return c; }

        static void Phase(string message)
        {
            RunStarts();
            foreach (Component c in live.ToArray())
                if (c.started && !c.destroyed && c.isEnabled && Has(c, message) && c.gameObject.activeInHierarchy) Call(c, message, null);
        }

        static void RunStarts()
        {
            foreach (Component c in live.ToArray())
                if (!c.started && !c.destroyed && c.isEnabled && c.gameObject.activeInHierarchy)
                {
                    c.started = true;
                    Call(c, "Start", null);
                }
        }

        internal static Dictionary<GameObject, bool> ActiveStates(GameObject go)
        {
            var states = new Dictionary<GameObject, bool>();
            Collect(go, states);
            return states;
        }

        static void Collect(GameObject go, Dictionary<GameObject, bool> states)
        {
            states[go] = go.activeInHierarchy;
            foreach (Transform child in go.transform.children) Collect(child.gameObject, states);
        }

        internal static void ApplyActivation(GameObject go, Dictionary<GameObject, bool> before)
        {
            foreach (KeyValuePair<GameObject, bool> state in before)
            {
                if (!state.Value || state.Key.activeInHierarchy) continue;
                foreach (Component c in state.Key.components.ToArray())
                {
                    Disable(c);
                    if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                }
            }
            Activate(go);
        }

        /// <summary>Wakes what became active: Awake once, then OnEnable, object by object.</summary>
        internal static void Activate(GameObject go)
        {
            if (loading || go.destroyed || go.isAsset || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                if (c.destroyed || !go.activeInHierarchy) continue;
                if (!c.awoken)
                {
                    c.awoken = true;
                    live.Add(c);
                    Call(c, "Awake", null);
                }
                Enable(c);
            }
            foreach (Transform child in go.transform.children.ToArray()) Activate(child.gameObject);
        }

        internal static void Enable(Component c)
        {
            if (c.onEnabled || !c.awoken || c.destroyed || !c.isEnabled || !c.gameObject.activeInHierarchy) return;
            c.onEnabled = true;
            Call(c, "OnEnable", null);
        }

        internal static void Disable(Component c)
        {
            if (!c.onEnabled) return;
            c.onEnabled = false;
            Call(c, "OnDisable", null);
        }

        internal static void ScheduleDestroy(Object obj, float delay) { toDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy)
                {
                    var before = ActiveStates(go);
                    go.activeSelfFlag = false;
                    ApplyActivation(go, before);
                }
                DestroyHierarchy(go);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                Disable(c);
                if (c.awoken) Call(c, "OnDestroy", null);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyHierarchy(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) DestroyHierarchy(child.gameObject);
            foreach (Component c in go.components.ToArray()) if (c.awoken) Call(c, "OnDestroy", null);
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            Dictionary<string, MethodInfo> cache;
            if (!methods.TryGetValue(type, out cache)) methods[type] = cache = new Dictionary<string, MethodInfo>();
            MethodInfo found;
            if (cache.TryGetValue(name, out found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(Component); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
            return cache[name] = found;
        }

        static bool Has(Component c, string message) { return FindMethod(c.GetType(), message) != null; }

        /// <summary>Calls a message by name; an exception is logged as Unity does, and the loop goes on.</summary>
        internal static bool Call(Component c, string message, object arg)
        {
            MethodInfo m = FindMethod(c.GetType(), message);
            if (m == null) return false;
            try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return true;
        }
    }
}
