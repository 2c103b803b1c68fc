// Stand-in for the Unity engine: the player loop, object registry, cloning, and the host's API to drive them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Each frame here advances game time by exactly 0.02 seconds, scaled by timeScale, and
        /// runs exactly one FixedUpdate and physics step, unlike Unity, whose frames vary in length
        /// and may run zero or several fixed steps.
        /// </summary>
        internal const float FrameTime = 0.02f;
        public const int ScreenWidth = 1280, ScreenHeight = 720;
        public static bool QuitRequested;
        public static Action<string> Log = Console.WriteLine;
        public static List<string> GuiLabels { get; } = new List<string>();
        public static string ActiveScene { get; private set; } = "";
        public static IEnumerable<GameObject> SceneObjects => objects.Where(g => !g.destroyed).ToList();

        internal static List<GameObject> objects = new List<GameObject>();
        internal static Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        internal static List<AsyncOperation> asyncLoads = new List<AsyncOperation>();
        internal static string pendingScene;
        internal static double time;
        internal static float timeScale = 1;
        internal static Vector3 mouse;
        internal static bool held, down, up;
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static float scroll;
        internal static Vector2? guiClick;
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static int frame;
        static List<Object> toDestroy = new List<Object>();
        static List<(Object obj, double at)> timed = new List<(Object, double)>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static readonly MainLoop loop = new MainLoop();
        static readonly MainContext context = new MainContext();

        // Prefabs and scenes

        public static GameObject CreatePrefab(string name)
        {
            var g = new GameObject(name);
            MakeTemplate(g);
            return g;
        }

        public static void RegisterPrefab(string path, Object asset) { prefabs[path] = asset; }
        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        public static void LoadScene(string name)
        {
            pendingScene = name;
            Frame();
        }

        static void Build(string name)
        {
            if (scenes.TryGetValue(name, out var build)) build();
            else Log("Scene not registered: " + name);
        }

        // Frames

        public static void Frame()
        {
            loop.Drain();
            OnMain(Step);
            loop.Drain();
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Ceiling(seconds / FrameTime - 1e-4); n > 0; n--) Frame();
        }

        // As the engine's event system does, a handler's exception is logged and the frame goes on.
        public static void Invoke(Action action)
        {
            try { OnMain(action); }
            catch (Exception e) { Log(e.ToString()); }
            loop.Drain();
        }

        static void OnMain(Action action)
        {
            SynchronizationContext.SetSynchronizationContext(context);
            var task = new Task(action);
            task.RunSynchronously(loop);
            if (task.IsFaulted) ExceptionDispatchInfo.Capture(task.Exception.InnerException).Throw();
        }

        static void Step()
        {
            frame++;
            if (pendingScene != null)
            {
                var name = pendingScene;
                pendingScene = null;
                foreach (var g in objects.ToArray()) if (g.transform.parent == null && !g.dontDestroy) DestroyNow(g);
                objects.RemoveAll(g => g.destroyed);
                ActiveScene = name;
                Build(name);
            }
            foreach (var op in asyncLoads.ToArray())
                if (op.allowSceneActivation)
                {
                    asyncLoads.Remove(op);
                    Build(op.scene);
                }
            foreach (var m in Behaviours()) if (Runs(m) && !m.started) { m.started = true; Call(m, "Start"); }
            foreach (var m in Behaviours()) if (Runs(m) && m.started) Call(m, "FixedUpdate");
            Physics2D.Step();
            foreach (var m in Behaviours()) if (Runs(m) && m.started) Call(m, "Update");
            // Coroutines resume after Update, as in Unity, but no LateUpdate is sent afterwards,
            // unlike Unity. A coroutine on an inactive object is only paused here and resumes once
            // the object is active again, whereas Unity stops it when the object is deactivated.
            foreach (var co in coroutines.ToArray())
            {
                var m = co.owner;
                if (m.destroyed || m.gameObject.destroyed) co.done = true;
                else if (!co.done && co.frame != frame && co.until <= time + 1e-5 && m.gameObject.activeInHierarchy) Resume(co);
            }
            coroutines.RemoveAll(c => c.done);
            GuiLabels.Clear();
            // OnGUI runs once per frame here, unlike Unity, which calls it several times per
            // frame, once for each GUI event such as layout and repaint.
            foreach (var m in Behaviours()) if (Runs(m) && m.started) Call(m, "OnGUI");
            guiClick = null;
            time += FrameTime * timeScale;
            timed.RemoveAll(t => t.at <= time + 1e-5 && Destroy(t.obj, 0));
            var dead = toDestroy.ToArray();
            toDestroy.Clear();
            foreach (var o in dead) DestroyNow(o);
            objects.RemoveAll(g => g.destroyed);
            down = up = false;
            keys.Clear();
            scroll = 0;
        }

        static List<MonoBehaviour> Behaviours() =>
            objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static bool Runs(MonoBehaviour m) =>
            m.awoken && m.enabled && !m.destroyed && !m.dying && !m.gameObject.destroyed && !m.gameObject.dying && m.gameObject.activeInHierarchy;

        public static void Reset()
        {
            OnMain(() => { foreach (var g in objects.ToArray()) if (g.transform.parent == null) DestroyNow(g); });
            objects.Clear();
            toDestroy.Clear();
            timed.Clear();
            coroutines.Clear();
            asyncLoads.Clear();
            loop.queue.Clear();
            Physics2D.Reset();
            pendingScene = null;
            ActiveScene = "";
            time = 0;
            timeScale = 1;
            mouse = Vector3.zero;
            held = down = up = QuitRequested = false;
            keys.Clear();
            scroll = 0;
            guiClick = null;
            GuiLabels.Clear();
        }

        // Input and screen

        public static void PointerDown(Vector3 screen) { mouse = screen; held = down = true; }
        public static void PointerMove(Vector3 screen) { mouse = screen; }
        public static void PointerUp() { held = false; up = true; }
        public static void Key(KeyCode key) { keys.Add(key); }
        public static void Scroll(float y) { scroll = y; }
        public static void ClickGui(Vector2 guiPoint) { guiClick = guiPoint; }
        public static Vector3 WorldToScreen(Vector3 world) => Camera.main.WorldToScreen(world);

        // Objects and messages

        internal static void MakeTemplate(GameObject g)
        {
            g.template = true;
            objects.Remove(g);
            foreach (var c in g.transform.children) MakeTemplate(c.gameObject);
        }

        internal static void Wake(MonoBehaviour m)
        {
            m.awoken = true;
            Call(m, "Awake");
            if (m.enabled && !m.destroyed) Call(m, "OnEnable");
        }

        internal static void Activate(GameObject g)
        {
            if (g.template || g.destroyed) return;
            foreach (var m in g.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!m.awoken) Wake(m);
                else if (m.enabled) Call(m, "OnEnable");
            }
            foreach (var c in g.transform.children.ToArray()) if (c.gameObject.activeSelf) Activate(c.gameObject);
        }

        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // Messages may be private and declared on a base class.
        internal static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
            return methods[(type, name)] = m;
        }

        internal static void Call(MonoBehaviour target, string name, object arg = null)
        {
            var m = Find(target.GetType(), name);
            if (m == null) return;
            try { m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Log(e.InnerException.ToString()); }
        }

        internal static void Send(GameObject g, string name, object arg)
        {
            if (g.destroyed) return;
            foreach (var m in g.components.OfType<MonoBehaviour>().ToArray()) if (!m.destroyed) Call(m, name, arg);
        }

        // Destroy

        internal static bool Destroy(Object o, float t)
        {
            if (ReferenceEquals(o, null) || o.destroyed) return true;
            if (t > 0) timed.Add((o, time + t));
            else if (!o.dying)
            {
                o.dying = true;
                toDestroy.Add(o);
            }
            return true;
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (var c in g.components.ToArray()) DestroyNow(c);
                foreach (var c in g.transform.children.ToArray()) DestroyNow(c.gameObject);
                g.transform.parent?.children.Remove(g.transform);
            }
            else if (o is Component c)
            {
                // No OnDisable is sent before OnDestroy here, unlike Unity, which disables an
                // active, enabled behaviour before destroying it.
                if (c is MonoBehaviour m && m.awoken) Call(m, "OnDestroy");
                if (!(c is Transform)) c.gameObject.components.Remove(c);
            }
            o.destroyed = true;
        }

        // Coroutines

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Resume(co);
        }

        static void Resume(Coroutine co)
        {
            co.frame = frame;
            try
            {
                if (co.routine.MoveNext())
                {
                    // Only WaitForSeconds delays a coroutine here, and any other yielded value
                    // resumes it next frame. This includes a nested IEnumerator or a Coroutine,
                    // for which Unity would wait until it finishes.
                    if (co.routine.Current is WaitForSeconds w) co.until = time + w.seconds;
                    return;
                }
            }
            catch (Exception x) { Log(x.ToString()); }
            co.done = true;
        }

        // Instantiate: clone the hierarchy, then point references inside it at the clones.

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            var src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var g = CloneTree(src, null, map);
            foreach (var c in map.Values.OfType<Component>().Where(c => !(c is Transform)).ToArray()) RemapFields(c, map);
            if (position != null) g.transform.position = position.Value;
            if (rotation != null) g.transform.rotation = rotation.Value;
            if (g.activeSelf) Activate(g);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            var g = (GameObject)src.CloneRaw();
            map[src] = g;
            g.template = g.dontDestroy = false;
            g.components = new List<Component>();
            objects.Add(g);
            foreach (var c in src.components)
            {
                var k = (Component)c.CloneRaw();
                k.gameObject = g;
                if (k is MonoBehaviour m) m.awoken = m.started = false;
                g.components.Add(k);
                map[c] = k;
            }
            var t = g.transform = (Transform)map[src.transform];
            t.parentTransform = parent;
            t.children = new List<Transform>();
            parent?.children.Add(t);
            foreach (var c in src.transform.children) CloneTree(c.gameObject, t, map);
            return g;
        }

        static Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();

        static void RemapFields(object o, Dictionary<object, object> map)
        {
            var type = o.GetType();
            if (!fields.TryGetValue(type, out var fs))
            {
                var l = new List<FieldInfo>();
                for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                    l.AddRange(t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(f => !f.FieldType.IsValueType && f.FieldType != typeof(string)));
                fields[type] = fs = l.ToArray();
            }
            foreach (var f in fs)
            {
                var v = f.GetValue(o);
                var n = Remap(v, map);
                if (!ReferenceEquals(n, v)) f.SetValue(o, n);
            }
        }

        // Lists and arrays are copied so a clone does not share them with its original.
        static object Remap(object v, Dictionary<object, object> map)
        {
            switch (v)
            {
                case null:
                    return null;
                case Object u:
                    return map.TryGetValue(u, out var n) ? n : v;
                case Events.UnityEvent e:
                    return e.Copy(d => Rebind(d, map));
                case Array a:
                    var b = (Array)a.Clone();
                    if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
                        for (int i = 0; i < b.Length; i++) b.SetValue(Remap(a.GetValue(i), map), i);
                    return b;
            }
            var type = v.GetType();
            if (!(v is IList list) || !type.IsGenericType || type.Namespace != "System.Collections.Generic") return v;
            var c = (IList)Activator.CreateInstance(type);
            foreach (var x in list) c.Add(Remap(x, map));
            return c;
        }

        // A persistent call on a cloned toggle calls the clone's component.
        static Delegate Rebind(Delegate d, Dictionary<object, object> map)
        {
            var n = d.Target is Object t ? Remap(t, map) : d.Target;
            return ReferenceEquals(n, d.Target) ? d : Delegate.CreateDelegate(d.GetType(), n, d.Method);
        }

        // The main loop's scheduler: game code runs in tasks on it, continuations wait in its queue.
        sealed class MainLoop : TaskScheduler
        {
            internal readonly Queue<Task> queue = new Queue<Task>();

            protected override void QueueTask(Task task) { queue.Enqueue(task); }
            protected override bool TryExecuteTaskInline(Task task, bool queued) => TryExecuteTask(task);
            protected override IEnumerable<Task> GetScheduledTasks() => queue.ToArray();
            public override int MaximumConcurrencyLevel => 1;

            internal void Drain()
            {
                while (queue.Count > 0)
                {
                    var task = queue.Dequeue();
                    TryExecuteTask(task);
                    if (task.IsFaulted) Log(task.Exception.InnerException.ToString());
                }
            }
        }

        // The main thread's context, as the engine's: what is posted to it runs on the main loop.
        sealed class MainContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) { new Task(() => d(state)).Start(loop); }
        }
    }
}
