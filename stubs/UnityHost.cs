// Stand-in for the Unity engine's player loop. UnityHost plays the part of the engine and of the
// scene files: the host (the example or a test) registers the code that fills each build index,
// starts a scene and steps frames at a fixed step. Per frame, in Unity's order: the SDK stand-ins'
// queued answers, Start for new scripts, 2D trigger messages, Update, Invoke calls, coroutines,
// LateUpdate, WaitForEndOfFrame, then Destroy and a requested scene load (which sends
// OnLevelWasLoaded). Messages are found by name on each MonoBehaviour whatever their access; an
// exception in one is logged and kept in Errors, and the frame goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class UnityHost
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> pendingWake = new List<Component>();
        static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static int building;
        static int? pendingLoad;
        static readonly List<Action> callbacks = new List<Action>();

        /// <summary>Seconds of one frame (unscaled).</summary>
        public static float FrameStep = 1f / 60f;
        /// <summary>The build's scene count (Build Settings).</summary>
        public static int SceneCount { get; set; }
        public static int ActiveSceneIndex { get; private set; } = -1;
        internal static string ActiveSceneName { get; private set; } = "";
        /// <summary>Set when the game asks for a build index that the host does not build.</summary>
        public static int? UnbuiltSceneRequested { get; private set; }
        /// <summary>Exceptions thrown by the game's messages and coroutines, in order.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        /// <summary>Raised after a scene has loaded (its objects woken, OnLevelWasLoaded sent).</summary>
        public static event Action<int> SceneLoaded;
        public static bool QuitRequested { get; internal set; }
        public static string OpenedUrl { get; internal set; }

        internal static void Register(GameObject g) { objects.Add(g); }
        internal static List<GameObject> SceneObjects() => objects.Where(g => g.InScene).ToList();

        /// <summary>Clears the whole world: every object is destroyed (with its messages), the
        /// clock, input and scene list start again and PlayerPrefs are read back from their file.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(g);
            objects.Clear(); pendingWake.Clear(); startQueue.Clear(); coroutines.Clear(); invokes.Clear();
            pendingDestroy.Clear(); scenes.Clear(); contacts.Clear(); callbacks.Clear();
            building = 0; pendingLoad = null; UnbuiltSceneRequested = null; QuitRequested = false; OpenedUrl = null;
            ActiveSceneIndex = -1; ActiveSceneName = ""; SceneCount = 0; SceneLoaded = null;
            Errors.Clear();
            Time.Reset(); Input.Reset(); Random.InitState(1);
            PlayerPrefs.Reload();
        }

        /// <summary>Registers the code that fills build index <paramref name="index"/>.</summary>
        public static void AddScene(int index, string name, Action build) { scenes[index] = (name, build); }

        /// <summary>Loads the first scene of a launch at once.</summary>
        public static void Start(int index) => LoadNow(index, false);

        /// <summary>Runs <paramref name="fill"/> as a scene file is read: the objects it makes get
        /// Awake and OnEnable only when it has finished, after their fields are set.</summary>
        public static void Build(Action fill)
        {
            building++;
            try { fill(); }
            finally { building--; }
            if (building == 0) FlushWakes();
        }

        /// <summary>Makes an object that lives outside the scene (a prefab): no messages, not found.</summary>
        public static GameObject CreatePrefab(string name) => new GameObject(name) { isPrefab = true };

        public static void Step()
        {
            Time.Advance(FrameStep);
            Input.NextFrame();
            foreach (Action callback in callbacks.ToList()) { callbacks.Remove(callback); try { callback(); } catch (Exception e) { Report(e); } }
            RunStarts();
            // 2D triggers are checked once per rendered frame here, whereas Unity steps 2D physics
            // and sends trigger messages at the fixed timestep, which can happen zero, one or
            // several times in a frame.
            if (Time.timeScale > 0) Triggers();
            // FixedUpdate is never sent and no physics step moves anything here, unlike Unity,
            // which calls FixedUpdate at the fixed timestep before Update.
            SendAll("Update");
            RunInvokes();
            RunCoroutines(false);
            SendAll("LateUpdate");
            RunCoroutines(true);
            foreach (Object o in pendingDestroy.ToList()) DestroyNow(o);
            pendingDestroy.Clear();
            if (pendingLoad is int index) { pendingLoad = null; LoadNow(index, true); }
        }

        /// <summary>Steps frames for <paramref name="seconds"/> of unscaled time.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameStep - 1e-4);
            for (int i = 0; i < frames; i++) Step();
        }

        /// <summary>Steps frames until <paramref name="done"/> holds or the time runs out.</summary>
        public static bool RunUntil(Func<bool> done, float maxSeconds)
        {
            for (float t = 0; t < maxSeconds; t += FrameStep)
            {
                if (done()) return true;
                Step();
            }
            return done();
        }

        // ---- lifecycle ----

        internal static void OnComponentAdded(Component c)
        {
            if (c.go.InScene && c.go.activeInHierarchy) Wake(c);
        }

        static void Wake(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.destroyed) return;
            // Wakes made while any Build is running wait for the outermost one to end, so an
            // Instantiate called inside a scene fill function gets Awake and OnEnable late; Unity
            // calls them on an active copy before Instantiate returns.
            if (building > 0) { pendingWake.Add(c); return; }
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
                if (mb.destroyed || !mb.go.activeInHierarchy) return;
            }
            if (mb.enabled && !mb.live)
            {
                mb.live = true;
                Send(mb, "OnEnable");
                if (!mb.started && !mb.startQueued) { mb.startQueued = true; startQueue.Add(mb); }
            }
        }

        static void Sleep(Component c)
        {
            if (c is MonoBehaviour mb && mb.live)
            {
                mb.live = false;
                Send(mb, "OnDisable");
            }
        }

        static void FlushWakes()
        {
            List<Component> woken = pendingWake.ToList();
            pendingWake.Clear();
            foreach (Component c in woken)
                if (c.go.InScene && c.go.activeInHierarchy) Wake(c);
        }

        static IEnumerable<GameObject> Subtree(GameObject g) =>
            new[] { g }.Concat(g.transform.children.ToList().SelectMany(t => Subtree(t.gameObject)));

        internal static void OnActiveChanged(GameObject g)
        {
            if (!g.InScene) return;
            foreach (GameObject o in Subtree(g).ToList())
                foreach (Component c in o.Live.ToList())
                {
                    if (o.activeInHierarchy) Wake(c);
                    else
                    {
                        Sleep(c);
                        StopCoroutines(co => co.owner == c);
                    }
                }
        }

        internal static void OnEnabledChanged(Behaviour b)
        {
            if (b.go == null || !b.go.InScene || !b.go.activeInHierarchy) return;
            if (b.enabled) Wake(b); else Sleep(b);
        }

        static void RunStarts()
        {
            while (startQueue.Count > 0)
            {
                List<MonoBehaviour> batch = startQueue.ToList();
                startQueue.Clear();
                foreach (MonoBehaviour mb in batch)
                {
                    mb.startQueued = false;
                    if (!mb.live || mb.started || mb.destroyed) continue;
                    mb.started = true;
                    if (Send(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine);
                }
            }
        }

        static void SendAll(string message)
        {
            foreach (GameObject g in SceneObjects())
                foreach (MonoBehaviour mb in g.Live.OfType<MonoBehaviour>().ToList())
                    if (mb.live && mb.started && !mb.destroyed) Send(mb, message);
        }

        static MethodInfo FindMessage(Type type, string name)
        {
            if (messages.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name).OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
            return messages[(type, name)] = found;
        }

        /// <summary>Calls a message or method by name, as Unity does; null when there is none.</summary>
        internal static object Send(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = FindMessage(mb.GetType(), name);
            if (m == null) return null;
            int n = m.GetParameters().Length;
            try { return m.Invoke(mb, n == 0 ? null : args.Take(n).ToArray()); }
            catch (TargetInvocationException e) { Report(e.InnerException); return null; }
        }

        static void Report(Exception e)
        {
            Errors.Add(e);
            Console.Error.WriteLine("Exception: " + e);
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.go.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Report(e); Finish(co); return; }
                if (co.done) return;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waitFor = y;
                co.resumeAt = y is WaitForSeconds w ? Time.time + w.seconds : 0;
                co.yieldFrame = Time.frameCount;
                return;
            }
        }

        static void Finish(Coroutine co) { co.done = true; coroutines.Remove(co); }

        static bool Ready(Coroutine co)
        {
            switch (co.waitFor)
            {
                case WaitForSeconds _: return Time.time >= co.resumeAt - 1e-5f;
                case Coroutine other: return other.done;
                case AsyncOperation op: return op.isDone;
                case CustomYieldInstruction custom: return !custom.keepWaiting;
                default: return Time.frameCount > co.yieldFrame;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done) continue;
                if (co.owner.destroyed) { Finish(co); continue; }
                if ((co.waitFor is WaitForEndOfFrame) == endOfFrame && (endOfFrame || Ready(co))) Advance(co);
            }
        }

        internal static void StopCoroutines(Func<Coroutine, bool> which)
        {
            foreach (Coroutine co in coroutines.Where(which).ToList()) Finish(co);
        }

        internal static void Invoke(MonoBehaviour mb, string method, float delay) => invokes.Add((mb, method, Time.time + delay));
        /// <summary>Queues an SDK's answer for the next frame, as a native plugin answers later.</summary>
        internal static void Later(Action callback) => callbacks.Add(callback);

        static void RunInvokes()
        {
            foreach (var call in invokes.Where(i => Time.time >= i.due - 1e-5f).ToList())
            {
                invokes.Remove(call);
                if (!call.owner.destroyed) Send(call.owner, call.method);
            }
        }

        // ---- destroy and instantiate ----

        internal static void Destroy(Object o)
        {
            if (o is null || o.destroyed) return;
            pendingDestroy.Add(o);
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                List<GameObject> all = Subtree(g).ToList();
                List<Component> comps = all.SelectMany(x => x.Live).ToList();
                foreach (Component c in comps) Sleep(c);
                foreach (Component c in comps) Forget(c);
                foreach (Component c in comps) if (c is MonoBehaviour mb && mb.awoken) Send(mb, "OnDestroy");
                foreach (Component c in comps) c.destroyed = true;
                g.transform.parent?.children.Remove(g.transform);
                foreach (GameObject x in all) { x.destroyed = true; objects.Remove(x); }
            }
            else if (o is Component c)
            {
                if (c is Transform) { DestroyNow(c.go); return; }
                Sleep(c);
                Forget(c);
                if (c is MonoBehaviour mb && mb.awoken) Send(mb, "OnDestroy");
                c.destroyed = true;
                c.go.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void Forget(Component c)
        {
            StopCoroutines(co => co.owner == c);
            invokes.RemoveAll(i => i.owner == c);
            contacts.RemoveWhere(p => p.Item1 == c || p.Item2 == c);
        }

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = null;
            Build(() =>
            {
                copy = Clone(source, map);
                copy.name = source.name + "(Clone)";
                copy.transform.position = position ?? source.transform.position;
                copy.transform.rotation = rotation ?? source.transform.rotation;
                foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                    CopyFields(pair.Key, pair.Value, map);
            });
            return map[original];
        }

        static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
            map[source] = copy;
            if (source.transform is RectTransform) copy.AddComponent<RectTransform>();
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            CopyFields(source.transform, copy.transform, map);
            map[source.transform] = copy.transform;
            foreach (Component c in source.Live.Skip(1))
            {
                var made = (Component)Activator.CreateInstance(c.GetType(), true);
                made.go = copy;
                copy.components.Add(made);
                map[c] = made;
                UnityHost.OnComponentAdded(made);
            }
            foreach (Transform child in source.transform.children.ToList())
            {
                GameObject c = Clone(child.gameObject, map);
                c.transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            Assembly engine = typeof(Object).Assembly;
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                if (t != typeof(Transform) && t != typeof(MonoBehaviour))
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = t.Assembly == engine
                        || (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly;
                    if (serialized) f.SetValue(to, Remap(f.GetValue(from), map));
                }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o: return map.TryGetValue(o, out Object m) ? m : o;
                case Array a:
                    var copy = (Array)a.Clone();
                    for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                    return copy;
                case IList list when value.GetType().IsGenericType:
                    var made = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) made.Add(Remap(item, map));
                    return made;
                // Any other value, such as an instance of a [Serializable] class or of a type
                // Unity cannot serialize, is copied by reference, so the original and the copy
                // share it; Unity gives the copy its own deep copy of a serializable class and
                // leaves unserializable fields at their defaults.
                default: return value;
            }
        }

        // ---- 2D triggers ----

        static bool Related(GameObject a, GameObject b)
        {
            for (Transform t = b.transform; t != null; t = t.parent) if (t.gameObject == a) return true;
            for (Transform t = a.transform; t != null; t = t.parent) if (t.gameObject == b) return true;
            return false;
        }

        static void Triggers()
        {
            var colliders = SceneObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.Live.OfType<Collider2D>()).Where(c => c.enabled)
                .Select(c => (c, c.bounds)).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, ab) = colliders[i];
                    var (b, bb) = colliders[j];
                    // Overlap is tested on axis-aligned bounds, and no Rigidbody2D is needed;
                    // Unity tests the real shapes and sends trigger messages only when at least
                    // one of the two colliders has a Rigidbody2D.
                    if ((a.isTrigger || b.isTrigger) && ab.Intersects(bb) && !Related(a.go, b.go)) now.Add((a, b));
                }
            HashSet<(Collider2D, Collider2D)> before = contacts;
            contacts = now;
            foreach (var p in now) Touch(p, before.Contains(p) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            // A destroyed collider gets no OnTriggerExit2D here, because Forget has already
            // dropped its pairs; by default (Physics2D.callbacksOnDisable), Unity sends the exit
            // for a collider that is destroyed or disabled.
            foreach (var p in before) if (!now.Contains(p) && !p.Item1.destroyed && !p.Item2.destroyed) Touch(p, "OnTriggerExit2D");
        }

        static void Touch((Collider2D a, Collider2D b) p, string message)
        {
            // Only live scripts get the trigger message here, whereas Unity also sends trigger
            // messages to disabled MonoBehaviours.
            foreach (MonoBehaviour mb in p.a.go.Live.OfType<MonoBehaviour>().ToList()) if (mb.live) Send(mb, message, p.b);
            foreach (MonoBehaviour mb in p.b.go.Live.OfType<MonoBehaviour>().ToList()) if (mb.live) Send(mb, message, p.a);
        }

        // ---- scenes ----

        internal static void RequestLoad(int index) => pendingLoad = index;

        static void LoadNow(int index, bool levelWasLoaded)
        {
            foreach (GameObject g in SceneObjects().Where(g => g.transform.parent == null && !g.dontDestroyOnLoad)) DestroyNow(g);
            ActiveSceneIndex = index;
            Time.LevelLoaded();
            if (scenes.TryGetValue(index, out var scene))
            {
                ActiveSceneName = scene.name;
                Build(scene.build);
            }
            else
            {
                // For a build index the host has no code for, the stub still empties the old scene
                // and leaves an empty one active under that index; Unity never loads an empty
                // scene this way: it either loads the scene's content or, for an index outside the
                // build list, logs an error and loads nothing.
                ActiveSceneName = "";
                UnbuiltSceneRequested = index;
                Debug.Log("Scene " + index + " is not built by the host");
            }
            // As in Unity, the first scene of a launch gets no OnLevelWasLoaded.
            if (levelWasLoaded)
                foreach (GameObject g in SceneObjects())
                    foreach (MonoBehaviour mb in g.Live.OfType<MonoBehaviour>().ToList())
                        if (mb.live) Send(mb, "OnLevelWasLoaded", index);
            SceneLoaded?.Invoke(index);
        }
    }
}
