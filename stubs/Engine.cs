// Stand-in for the Unity engine's player loop (UnityEngine): the scene's object list, build scenes
// and SceneManager.LoadScene, the frame loop (Start, FixedUpdate and physics, Update, Invoke timers
// and animators, then destruction), messages found by name, Instantiate's copy, Time, Debug and
// Screen. The host registers build scenes in Engine.BuildScenes and calls Engine.Frame().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The build scenes, by index; each builds its objects in code.</summary>
        public static readonly List<Action> BuildScenes = new List<Action>();
        /// <summary>Layer names by number, as the game's settings give them.</summary>
        public static readonly string[] LayerNames = new string[32];

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<(MonoBehaviour mb, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static bool loading, inFrame;
        static int pendingLoad = -1;

        /// <summary>Every object of the loaded scene, in creation order.</summary>
        public static IReadOnlyList<GameObject> SceneObjects => objects;

        /// <summary>Takes a hierarchy out of the scene, to serve as a prefab.</summary>
        public static GameObject MakePrefab(GameObject root)
        {
            foreach (var go in Subtree(root)) { go.inScene = false; objects.Remove(go); }
            return root;
        }

        internal static IEnumerable<GameObject> Subtree(GameObject root)
        {
            yield return root.gameObject;
            foreach (var child in root.transform.children.ToArray())
                foreach (var go in Subtree(child.go)) yield return go;
        }

        internal static void RequestLoad(int index)
        {
            pendingLoad = index;
            if (!inFrame) ApplyLoad();
        }

        static void ApplyLoad()
        {
            int index = pendingLoad;
            pendingLoad = -1;
            foreach (var go in objects) go.destroyed = true;
            objects = new List<GameObject>();
            destroyQueue.Clear();
            invokes.Clear();
            Physics2D.ResetState();
            loading = true;
            try { BuildScenes[index](); }
            finally { loading = false; }
            foreach (var go in objects.ToArray())
                if (go.activeInHierarchy && !go.destroyed)
                    foreach (var c in go.components.ToArray())
                    {
                        if (c is MonoBehaviour mb) Awake(mb);
                        if (c is AudioSource s && s.playOnAwake) s.Play();
                    }
        }

        /// <summary>Runs one frame.</summary>
        public static void Frame()
        {
            inFrame = true;
            Time.frameCount++;
            Time.time += Time.deltaTime;
            for (bool any = true; any;)
            {
                any = false;
                foreach (var mb in Behaviours())
                    if (!mb.started) { mb.started = true; any = true; Call(mb, "Start"); }
            }
            // FixedUpdate runs exactly once per frame here, unlike Unity, which runs it zero or
            // more times per frame to keep its fixed timestep apart from the frame rate.
            foreach (var mb in Behaviours()) if (mb.started) Call(mb, "FixedUpdate");
            Physics2D.Step();
            foreach (var mb in Behaviours()) if (mb.started) Call(mb, "Update");
            foreach (var inv in invokes.Where(i => i.due <= Time.time + 1e-4f).ToArray())
            {
                invokes.Remove(inv);
                if (inv.mb) Call(inv.mb, inv.method);
            }
            foreach (var go in objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (var a in go.components.OfType<Animator>().ToArray()) if (a.enabled) a.Advance(Time.deltaTime);
            FlushDestroy();
            inFrame = false;
            if (pendingLoad >= 0) ApplyLoad();
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in objects.ToArray())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (c is MonoBehaviour mb && mb.enabled) list.Add(mb);
            return list;
        }

        static void FlushDestroy()
        {
            var queue = destroyQueue.ToArray();
            destroyQueue.Clear();
            foreach (var o in queue)
            {
                if (o is GameObject root)
                {
                    root.transform._parent?.children.Remove(root.transform);
                    foreach (var go in Subtree(root))
                    {
                        go.destroyed = true;
                        // No OnDestroy or OnDisable is called on the destroyed scripts, unlike
                        // Unity, which calls them when a script's object is destroyed.
                        foreach (var c in go.components) c.destroyed = true;
                        objects.Remove(go);
                    }
                }
                else if (o is Component c)
                {
                    c.go.components.Remove(c);
                    c.destroyed = true;
                }
            }
        }

        internal static void Awake(MonoBehaviour mb)
        {
            if (mb.awoken) return;
            mb.awoken = true;
            Call(mb, "Awake");
        }

        /// <summary>An object became active: Awake where it never ran, animators back to their default state.</summary>
        internal static void Activated(GameObject root)
        {
            foreach (var go in Subtree(root))
            {
                if (!go.activeInHierarchy) continue;
                foreach (var c in go.components.ToArray())
                {
                    // OnEnable is never called in this stub, unlike Unity, which calls it each
                    // time an enabled script's object becomes active.
                    if (c is MonoBehaviour mb) Awake(mb);
                    if (c is Animator a) a.Restart();
                    if (c is AudioSource s && s.playOnAwake) s.Play();
                }
            }
        }

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>The method of that name and parameter count, public or private, or null.</summary>
        internal static MethodInfo Method(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name, parameters), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
            return methods[(type, name, parameters)] = m;
        }

        /// <summary>Calls a script's method by name; what it throws is printed and the frame goes on.</summary>
        internal static bool Call(object target, string name, params object[] args)
        {
            var m = Method(target.GetType(), name, args.Length);
            if (m == null) return false;
            Invoke(target, m, args);
            return true;
        }

        internal static void Invoke(object target, MethodInfo m, object[] args)
        {
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static void SendMessage(GameObject go, string name, object value, bool hasValue)
        {
            bool received = false;
            foreach (var c in go.components.ToArray())
            {
                var m = hasValue ? Method(c.GetType(), name, 1) : null;
                if (m != null) { Invoke(c, m, new[] { value }); received = true; continue; }
                m = Method(c.GetType(), name, 0);
                if (m != null) { Invoke(c, m, new object[0]); received = true; }
            }
            if (!received) Debug.Log("SendMessage " + name + " has no receiver!");
        }

        /// <summary>Instantiate: copies the hierarchy with its components and their inspector fields,
        /// references inside it pointed at the copy, then Awake on the copy if it is active.</summary>
        internal static T Clone<T>(T original, Vector3? position, Quaternion rotation) where T : Object
        {
            var rootGo = original is Component oc ? oc.gameObject : (GameObject)(Object)original;
            var map = new Dictionary<Object, Object>();
            var sources = Subtree(rootGo).ToList();
            foreach (var go in sources)
            {
                map[go] = (GameObject)RuntimeHelpers.GetUninitializedObject(typeof(GameObject));
                foreach (var c in go.components) map[c] = (Component)Activator.CreateInstance(c.GetType(), true);
            }
            foreach (var pair in map) CopyFields(pair.Key, pair.Value, map);
            var copy = (GameObject)map[rootGo];
            copy._name = rootGo._name + "(Clone)";
            copy.transform._parent = null;
            if (position.HasValue) { copy.transform.localPos = position.Value; copy.transform.localRot = rotation; }
            else { copy.transform.localPos = rootGo.transform.position; copy.transform.localRot = rootGo.transform.rotation; }
            foreach (var go in sources)
            {
                var c = (GameObject)map[go];
                c.inScene = true;
                objects.Add(c);
            }
            if (copy.activeInHierarchy && !loading) Activated(copy);
            return (T)map[original];
        }

        static bool Copied(FieldInfo f)
            => !f.IsStatic && !f.IsNotSerialized && !f.IsLiteral
               && (f.IsPublic || f.DeclaringType.Assembly == typeof(Engine).Assembly || f.IsDefined(typeof(SerializeField)));

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Copied(f)) f.SetValue(to, MapValue(f.GetValue(from), map));
        }

        static object MapValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case Array a:
                    var arr = (Array)a.Clone();
                    for (int i = 0; i < arr.Length; i++) arr.SetValue(MapValue(arr.GetValue(i), map), i);
                    return arr;
                case IList l when v.GetType().IsGenericType:
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in l) list.Add(MapValue(e, map));
                    return list;
                // Other reference values, such as instances of plain classes, end up shared by the
                // original and the copy, where Unity gives the copy new instances of serializable
                // classes.
                default: return v;
            }
        }
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 0.02 seconds for every frame, unlike Unity, where it is the measured time since
        /// the last frame.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>The exception and the script frames of its stack, as the console shows it.</summary>
        public static void LogException(Exception e)
            => Console.WriteLine(string.Join("\n", e.ToString().Split('\n').Where(l => !l.Contains(" System.") && !l.Contains("InvokeStub_"))));
    }

    public static class Screen
    {
        /// <summary>
        /// These stay zero until SetResolution is called, unlike Unity, which reports the actual
        /// window size.
        /// </summary>
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static bool fullScreen { get; private set; }
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Destroys the scene's objects and builds the build scene anew, at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.RequestLoad(sceneBuildIndex);
    }
}
