// Stand-in for Unity's player loop (not Unity API): the host drives it. It keeps the scene's objects, runs their
// messages by reflection in Unity's order, coroutines and Invoke on scaled time, destroys at the end of the frame and
// loads scenes through builders the host registers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static Action<string> Output = Console.WriteLine;
        public static bool QuitRequested;
        public static string ActiveScene;
        public static int FrameCount;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysPressed = new HashSet<KeyCode>();
        static string pendingScene;
        internal static int suspend;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        class Invocation { public MonoBehaviour owner; public string method; public float at; }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }
        public static void RegisterResource(string path, Object asset) { resources[path] = asset; }
        public static IEnumerable<GameObject> SceneObjects { get { return Live().ToList(); } }

        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name);
            go.isPrefabRoot = true;
            return go;
        }

        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) if (go.transform.parent == null) DestroyNow(go);
            objects.Clear(); scenes.Clear(); resources.Clear(); invokes.Clear(); toDestroy.Clear();
            keysDown.Clear(); keysPressed.Clear(); methods.Clear();
            pendingScene = null; ActiveScene = null; QuitRequested = false; suspend = 0; FrameCount = 0;
            Time.Reset();
            Physics2D.Reset();
            Input.mousePosition = Vector3.zero;
        }

        public static void Start(string firstScene) { Load(firstScene); }

        /// <summary>
        /// A pressed key is seen by the next Frame only, because RunFrame copies keysPressed into
        /// keysDown and then clears keysPressed.
        /// </summary>
        public static void PressKey(KeyCode k) { keysPressed.Add(k); }

        // ---- registry ----
        internal static void Register(GameObject go) { objects.Add(go); }
        internal static bool IsLive(GameObject go)
        {
            return !go.destroyed && !go.transform.root.gameObject.isPrefabRoot;
        }
        internal static IEnumerable<GameObject> Live() { return objects.Where(IsLive); }

        // ---- messages ----
        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            MethodInfo found;
            if (methods.TryGetValue((type, name + args), out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
            methods[(type, name + args)] = found;
            return found;
        }

        internal static object Call(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo m = FindMethod(b.GetType(), name, args.Length);
            if (m == null) return null;
            try
            {
                object r = m.Invoke(b, args);
                // Only a Start that returns IEnumerator is run as a coroutine; any other message
                // that returns IEnumerator just creates the iterator and never runs it, whereas
                // Unity also runs collision and trigger messages declared that way as coroutines.
                if (r is IEnumerator && m.ReturnType == typeof(IEnumerator) && (name == "Start")) StartCoroutine(b, (IEnumerator)r, null);
                return r;
            }
            catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
            return null;
        }

        internal static void LogException(Exception e)
        {
            Output("[exception] " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        // ---- lifecycle ----
        internal static void Wake(Component c)
        {
            var b = c as MonoBehaviour;
            if (b == null || suspend > 0 || !IsLive(c.gameObject) || !c.gameObject.activeInHierarchy) return;
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.enabledField && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        internal static void WakeTree(GameObject go)
        {
            if (suspend > 0 || !IsLive(go)) return;
            foreach (Transform t in go.transform.Tree(false).ToList())
                foreach (Component c in t.gameObject.components.ToList())
                    if (t.gameObject.activeInHierarchy) Wake(c);
        }

        internal static void Disable(Behaviour c)
        {
            var b = c as MonoBehaviour;
            if (b != null && b.awoken && suspend == 0 && IsLive(c.gameObject)) Call(b, "OnDisable");
        }

        // The subtree of go that was active (go itself included) goes inactive.
        internal static void DisableTree(GameObject go)
        {
            foreach (Component c in go.components.ToList())
            {
                var b = c as MonoBehaviour;
                if (b == null) continue;
                foreach (var co in b.coroutines) co.done = true;
                if (b.enabledField) Disable(b);
            }
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) DisableTree(child.gameObject);
        }

        // ---- scenes ----
        internal static void RequestScene(string name) { pendingScene = name; }

        static void Load(string name)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject go in objects.ToList())
                if (!go.keepOnLoad && !go.isPrefabRoot && go.transform.parent == null && !go.destroyed) DestroyNow(go);
            objects.RemoveAll(g => g.destroyed);
            foreach (var c in Physics2D.contacts.Keys.ToList())
                if (c.Item1.destroyed || c.Item2.destroyed) Physics2D.contacts.Remove(c);
            ActiveScene = name;
            Output("[scene] " + name);
            int first = objects.Count;
            suspend++;
            try { build(); }
            finally { suspend--; }
            foreach (GameObject go in objects.Skip(first).ToList())
                if (IsLive(go) && go.activeInHierarchy)
                    foreach (Component c in go.components.ToList()) Wake(c);
        }

        // ---- the frame ----
        static bool inFrame;

        public static void Frame()
        {
            inFrame = true;
            try { RunFrame(); }
            finally { inFrame = false; }
        }

        static void RunFrame()
        {
            FrameCount++;
            Time.Advance();
            keysDown.Clear();
            keysDown.UnionWith(keysPressed);
            keysPressed.Clear();

            foreach (MonoBehaviour b in Running())
                if (!b.started && b.isActiveAndEnabled) { b.started = true; Call(b, "Start"); }
            // At most one FixedUpdate pass and one physics step run per Frame call, whereas Unity
            // runs as many fixed steps as the elapsed time calls for, which can be none or several
            // in one frame.
            if (Time.TakeFixedStep())
            {
                foreach (MonoBehaviour b in Running()) if (b.started && b.isActiveAndEnabled) Call(b, "FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
            }
            foreach (MonoBehaviour b in Running()) if (b.started && b.isActiveAndEnabled) Call(b, "Update");
            StepCoroutines();
            RunInvokes();
            foreach (MonoBehaviour b in Running()) if (b.started && b.isActiveAndEnabled) Call(b, "LateUpdate");

            for (int i = 0; i < toDestroy.Count; i++)
                if (toDestroy[i].Value <= Time.time) { DestroyNow(toDestroy[i].Key); toDestroy.RemoveAt(i--); }
            objects.RemoveAll(g => g.destroyed);
            if (pendingScene != null)
            {
                string s = pendingScene;
                pendingScene = null;
                Load(s);
            }
        }

        static List<MonoBehaviour> Running()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
                if (!go.destroyed && go.activeInHierarchy && IsLive(go))
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) list.Add((MonoBehaviour)c);
            return list;
        }

        // ---- destroy ----
        internal static void Destroy(Object obj, float t)
        {
            if ((object)obj != null) toDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.destroyed) return;
            var go = obj as GameObject;
            if (go != null)
            {
                if (go.activeInHierarchy && IsLive(go)) DisableTree(go);
                foreach (Transform t in go.transform.Tree(true).ToList())
                {
                    foreach (Component c in t.gameObject.components)
                    {
                        var b = c as MonoBehaviour;
                        if (b != null && b.awoken && IsLive(go)) Call(b, "OnDestroy");
                        c.destroyed = true;
                    }
                    t.gameObject.destroyed = true;
                }
                go.transform.SetParentRaw(null);
                return;
            }
            var comp = obj as Component;
            if (comp != null)
            {
                var b = comp as MonoBehaviour;
                if (b != null && b.enabledField && comp.gameObject.activeInHierarchy) Disable(b);
                if (b != null && b.awoken) Call(b, "OnDestroy");
                comp.gameObject.components.Remove(comp);
            }
            obj.destroyed = true;
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, methodName = methodName };
            co.stack.Push(routine);
            owner.coroutines.Add(co);
            Step(co);
            // Input from the host arrives between frames, as if during the next one: its first yield waits a frame more.
            if (!inFrame) co.steppedFrame = FrameCount + 1;
            return co;
        }

        static void Step(Coroutine co)
        {
            co.steppedFrame = FrameCount;
            co.waitFor = null;
            co.resumeAt = 0;
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { LogException(e); co.done = true; break; }
                if (co.done) break;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; break; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
                // Only WaitForSeconds, another Coroutine and a nested IEnumerator are told apart
                // here; any other yielded value, null or any other YieldInstruction, resumes on
                // the next frame's coroutine pass after Update, so Unity's end-of-frame and
                // fixed-update waits are not modelled.
                if (y is WaitForSeconds) co.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
                else if (y is Coroutine) co.waitFor = (Coroutine)y;
                break;
            }
            if (co.done) co.owner.coroutines.Remove(co);
        }

        static void StepCoroutines()
        {
            foreach (GameObject go in objects.ToList())
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (b.coroutines.Count == 0) continue;
                    foreach (Coroutine co in b.coroutines.ToList())
                    {
                        if (co.done || b.destroyed || !b.gameObject.activeInHierarchy) { b.coroutines.Remove(co); continue; }
                        if (co.steppedFrame == FrameCount) continue;
                        if (co.waitFor != null && !co.waitFor.done) continue;
                        if (co.resumeAt > 0 && Time.time < co.resumeAt) continue;
                        Step(co);
                    }
                }
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour owner, string method, float t)
        {
            invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + t });
        }
        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToList())
            {
                if (i.at > Time.time) continue;
                invokes.Remove(i);
                if (!i.owner.destroyed) Call(i.owner, i.method);
            }
        }
    }
}
