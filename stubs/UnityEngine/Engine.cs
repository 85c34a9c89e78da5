// Stand-in for the Unity player's loop (Unity cannot be had here): the life cycle found by name, the frame loop
// that the host and the tests drive, Instantiate/Destroy, and scene loading through builders the host registers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal const int DontDestroyScene = -1;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        // The scripts with Invokes or coroutines pending.
        internal static readonly HashSet<MonoBehaviour> timed = new HashSet<MonoBehaviour>();
        internal static int sceneid;
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static List<Behaviour> pending;
        static string nextscene;
        static AsyncOperation nextop;

        public static string activeScene { get; private set; }
        // Raised once a frame, after Update and before LateUpdate (DOTween's stand-in runs here).
        public static event Action Frame;
        public static readonly List<Exception> errors = new List<Exception>();

        public static void RegisterScene(string name, Action builder) => builders[name] = builder;

        // Makes a prefab: an asset that is never updated and is only copied by Instantiate.
        public static GameObject Prefab(string name) => new GameObject(name) { asset = true };

        public static void Step(float dt = 1f / 60)
        {
            try
            {
                Time.unscaledDeltaTime = dt;
                Time.deltaTime = dt * Time.timeScale;
                Time.time += Time.deltaTime;
                Time.frameCount++;
                List<Behaviour> live = Live();
                foreach (Behaviour b in live) if (!b.started && Alive(b)) { b.started = true; Send(b, "Start"); }
                // Runs FixedUpdate exactly once per frame whenever scaled time moves; Unity runs
                // it on a fixed timestep, zero or several times per frame depending on the frame
                // length.
                if (Time.deltaTime > 0) Each(live, "FixedUpdate");
                Each(live, "Update");
                foreach (MonoBehaviour mb in timed.ToList())
                {
                    RunInvokes(mb);
                    foreach (Coroutine co in mb.coroutines.ToList())
                        if (!co.done && co.startframe != Time.frameCount && co.resumeat <= Time.time && (co.waitfor == null || co.waitfor.done))
                            Advance(co);
                    if (mb.destroyed || mb.invokes.Count + mb.coroutines.Count == 0) timed.Remove(mb);
                }
                Frame?.Invoke();
                Each(live, "LateUpdate");
            }
            finally
            {
                Input.EndFrame();
            }
            if (nextscene != null) Load(nextscene);
        }

        public static void Run(int frames, float dt = 1f / 60) { for (int i = 0; i < frames; i++) Step(dt); }
        public static void RunSeconds(float seconds, float dt = 1f / 60) => Run((int)Math.Ceiling(seconds / dt), dt);

        // The awoken behaviours of the active objects, walked from the scene roots down.
        static List<Behaviour> Live()
        {
            var list = new List<Behaviour>();
            foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null && g.activeInHierarchy) Walk(g, list);
            return list;
        }
        static void Walk(GameObject g, List<Behaviour> list)
        {
            foreach (Component c in g.components) if (c is Behaviour b && b.awoken) list.Add(b);
            foreach (Transform t in g.transform.children) if (t.gameObject.active) Walk(t.gameObject, list);
        }
        static bool Alive(Behaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        static void Each(List<Behaviour> live, string message) { foreach (Behaviour b in live) if (b.started && Alive(b)) Send(b, message); }

        static void RunInvokes(MonoBehaviour mb)
        {
            foreach (var inv in mb.invokes.ToList())
            {
                if (inv.at > Time.time || mb.destroyed) continue;
                int i = mb.invokes.IndexOf(inv);
                if (i < 0) continue;
                if (inv.rate > 0) mb.invokes[i] = (inv.method, inv.at + inv.rate, inv.rate); else mb.invokes.RemoveAt(i);
                Call(mb, Method(mb.GetType(), inv.method), null);
            }
        }

        internal static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); more = false; co.stack.Clear(); }
                if (!more)
                {
                    if (co.stack.Count > 0) co.stack.Pop();
                    if (co.stack.Count == 0) co.owner.Stop(co);
                    continue;
                }
                co.waitfor = null;
                co.resumeat = 0;
                co.startframe = Time.frameCount;
                switch (top.Current)
                {
                    case WaitForSeconds w: co.resumeat = Time.time + w.seconds; return;
                    case IEnumerator inner: co.stack.Push(inner); continue;
                    case Coroutine other: co.waitfor = other; return;
                    // A yielded AsyncOperation also ends up here and resumes on the next frame,
                    // whereas Unity waits until the operation is done.
                    default: return;
                }
            }
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = m;
        }

        internal static void Send(Component c, string message)
        {
            MethodInfo m = Method(c.GetType(), message);
            if (m != null && m.GetParameters().Length == 0) Call(c, m, null);
        }

        static void Call(object target, MethodInfo m, object[] args)
        {
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        static void Report(Exception e)
        {
            errors.Add(e);
            Console.Error.WriteLine(e);
        }

        internal static void Added(Component c)
        {
            if (c is not Behaviour b) return;
            if (pending != null) pending.Add(b);
            else if (c.gameObject.activeInHierarchy) Awake(b);
        }

        static void Awake(Behaviour b)
        {
            if (b.awoken || b.destroyed) return;
            b.awoken = true;
            Send(b, "Awake");
            if (Alive(b)) Send(b, "OnEnable");
        }

        // Sends Awake/OnEnable or OnDisable to the tree of go when its active state in the hierarchy changed.
        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (pending != null || go.activeInHierarchy == was) return;
            bool now = !was;
            foreach (Behaviour b in go.GetComponentsInChildren<Behaviour>(true).ToList())
            {
                if (b.destroyed || b.gameObject.activeInHierarchy != now) continue;
                if (now && !b.awoken) Awake(b);
                else if (b.awoken && b.enabled) Send(b, now ? "OnEnable" : "OnDisable");
                if (!now && b is MonoBehaviour mb) mb.StopAllCoroutines();
            }
        }

        /// <summary>
        /// Takes effect at once, like Unity's DestroyImmediate; Unity's Destroy waits until after
        /// the current frame's update loop, so there the object still reads as alive for the rest
        /// of that frame.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform) Destroy(child.gameObject);
                bool active = go.activeInHierarchy;
                foreach (Component c in go.components.ToList()) Remove(c, active);
                go.transform.parent?.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is Transform) Destroy(c.gameObject);
                else Remove(c, c.gameObject.activeInHierarchy);
            }
            else obj.destroyed = true;
        }

        static void Remove(Component c, bool active)
        {
            if (c is Behaviour b && b.awoken)
            {
                if (active && b.enabled) Send(b, "OnDisable");
                Send(b, "OnDestroy");
            }
            if (c is MonoBehaviour mb) { mb.StopAllCoroutines(); mb.invokes.Clear(); }
            if (c is not Transform) c.gameObject.components.Remove(c);
            c.destroyed = true;
        }

        internal static Object Clone(Object original, Transform parent)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var made = new List<Behaviour>();
            var outer = pending;
            pending = made;
            GameObject copy;
            try
            {
                copy = Copy(src, map);
                copy.name = src.name + "(Clone)";
                foreach (Component c in map.Values.OfType<Component>()) Remap(c, map);
                copy.transform.SetParent(parent);
                copy.scene = parent == null ? sceneid : parent.gameObject.scene;
            }
            finally { pending = outer; }
            if (outer != null) outer.AddRange(made);
            else foreach (Behaviour b in made) if (b.gameObject.activeInHierarchy) Awake(b);
            return map[original];
        }

        static GameObject Copy(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { active = src.active, tag = src.tag };
            map[src] = go;
            map[src.transform] = go.transform;
            var t = (RectTransform)go.transform;
            t.localPosition = src.transform.localPosition;
            t.localScale = src.transform.localScale;
            t.localEulerAngles = src.transform.localEulerAngles;
            t.sizeDelta = ((RectTransform)src.transform).sizeDelta;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component n = c.Copy();
                n.owner = go;
                if (n is Behaviour b) b.awoken = b.started = false;
                go.components.Add(n);
                map[c] = n;
                Added(n);
            }
            foreach (Transform child in src.transform) Copy(child.gameObject, map).transform.SetParent(go.transform);
            return go;
        }

        // Points the copy's references into the copied tree at their copies, as Unity's Instantiate does.
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(c.GetType(), false))
            {
                object v = f.GetValue(c);
                if (v is Object o) { if (map.TryGetValue(o, out Object n)) f.SetValue(c, n); }
                else if (v is Array a)
                {
                    var na = (Array)a.Clone();
                    for (int i = 0; i < na.Length; i++) if (na.GetValue(i) is Object e && map.TryGetValue(e, out Object n)) na.SetValue(n, i);
                    f.SetValue(c, na);
                }
                else if (v is IList l && f.FieldType.IsGenericType)
                {
                    var nl = (IList)Activator.CreateInstance(f.FieldType);
                    foreach (object e in l) nl.Add(e is Object eo && map.TryGetValue(eo, out Object n) ? n : e);
                    f.SetValue(c, nl);
                }
            }
        }

        // The fields Unity serializes on a script: public or [SerializeField], not static, of game or stand-in types.
        static IEnumerable<FieldInfo> Fields(Type type, bool gameonly)
        {
            for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && !typeof(Delegate).IsAssignableFrom(f.FieldType)) yield return f;
            if (!gameonly && type.Assembly == typeof(Object).Assembly)
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public)) yield return f;
        }

        public static void LoadNow(string name)
        {
            if (!builders.ContainsKey(name)) throw new ArgumentException("No scene is registered as " + name);
            foreach (GameObject go in objects.ToList()) if (go.transform.parent == null && go.scene != DontDestroyScene && !go.destroyed) Destroy(go);
            sceneid++;
            activeScene = name;
            pending = new List<Behaviour>();
            List<Behaviour> made = pending;
            try
            {
                builders[name]();
                Fill();
            }
            finally { pending = null; }
            foreach (Behaviour b in made) if (b.gameObject.activeInHierarchy) Awake(b);
        }

        static void Load(string name)
        {
            nextscene = null;
            AsyncOperation op = nextop;
            nextop = null;
            LoadNow(name);
            if (op != null) { op.progress = 1; op.isDone = true; }
        }

        internal static AsyncOperation Request(string name)
        {
            if (!builders.ContainsKey(name)) throw new ArgumentException("No scene is registered as " + name);
            nextscene = name;
            return nextop = new AsyncOperation();
        }

        // Gives each serialized field the builder left null a blank object, as Unity's loader leaves them:
        // a game script type takes this scene's component of that type where there is one.
        static void Fill()
        {
            var queue = new Queue<Component>(objects.Where(g => g.scene == sceneid).SelectMany(g => g.components));
            while (queue.Count > 0)
            {
                Component c = queue.Dequeue();
                foreach (FieldInfo f in Fields(c.GetType(), true))
                {
                    if (f.GetValue(c) != null) continue;
                    Type ft = f.FieldType;
                    object blank = null;
                    if (ft.IsArray) blank = Array.CreateInstance(ft.GetElementType(), 0);
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) blank = Activator.CreateInstance(ft);
                    else if (ft == typeof(GameObject)) blank = new GameObject(f.Name);
                    else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract)
                    {
                        blank = ft.Assembly == typeof(Object).Assembly ? null : objects.Where(g => g.scene == sceneid && !g.isAsset).Select(g => g.GetComponent(ft)).FirstOrDefault(x => x != null);
                        if (blank == null)
                        {
                            var go = new GameObject(f.Name);
                            Component n = ft == typeof(Transform) || ft == typeof(RectTransform) ? go.transform : go.AddComponent(ft);
                            queue.Enqueue(n);
                            blank = n;
                        }
                    }
                    else if (typeof(Object).IsAssignableFrom(ft) && !ft.IsAbstract && ft.GetConstructor(Type.EmptyTypes) != null) blank = Activator.CreateInstance(ft);
                    if (blank != null) f.SetValue(c, blank);
                }
            }
        }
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
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
        /// <summary>
        /// An unregistered name throws ArgumentException at once here, whereas Unity logs an error
        /// instead of throwing.
        /// </summary>
        public static void LoadScene(string sceneName) => Engine.Request(sceneName);
        /// <summary>
        /// The whole load happens at the end of the current Step, and progress stays 0 until then;
        /// Unity loads an async scene over several frames and reports progress along the way.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.Request(sceneName);
    }
}

namespace UnityEngine
{
    // A scene load in progress: done at the end of the frame that asked for it.
    public class AsyncOperation : YieldInstruction
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}
