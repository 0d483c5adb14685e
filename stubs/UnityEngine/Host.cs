// Stand-in for the Unity runtime itself: the small host API through which the player and the
// tests build scenes, run frames of a simulated clock, tap objects and press keys. It runs the
// scripts by Unity's rules: Awake/OnEnable on activation, Start before the first Update, Invoke
// and coroutines by name, Destroy and scene loads at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float Step = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static string pendingScene;
        internal static double time;
        internal static bool building;
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static HashSet<KeyCode> keysPending = new HashSet<KeyCode>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<Scheduled> scheduled = new List<Scheduled>();
        static long frameCount;

        class Scheduled
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public double due;
        }

        public static string Scene { get; private set; }
        public static int ScenesLoaded { get; private set; }
        public static bool QuitRequested { get; internal set; }
        public static readonly List<string> Log = new List<string>();
        public static Action<string> Echo;

        /// <summary>The living scene objects, in creation order.</summary>
        public static IEnumerable<GameObject> Objects => objects.Where(o => !o.destroyed).ToList();

        public static void RegisterScene(string name, Action build) => builders[name] = build;

        /// <summary>Empties the world and the clock; PlayerPrefs are read from the file named (none: kept in memory only).</summary>
        public static void Reset(string prefsPath)
        {
            foreach (GameObject go in objects) go.destroyed = true;
            objects.Clear();
            doomed.Clear();
            scheduled.Clear();
            Log.Clear();
            keysDown.Clear();
            keysPending.Clear();
            pendingScene = null;
            Scene = null;
            QuitRequested = false;
            frameCount = 0;
            time = 0;
            PlayerPrefs.Open(prefsPath);
        }

        /// <summary>Keeps a builder's object out of the scene, as Unity keeps a prefab asset.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            go.prefab = true;
            objects.Remove(go);
            foreach (GameObject child in go.children) MakePrefab(child);
            return go;
        }

        public static void LoadScene(string name)
        {
            pendingScene = name;
            ChangeScene();
        }

        public static void PressKey(KeyCode key) => keysPending.Add(key);

        public static void Tap(GameObject go)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) Send(mb, "OnMouseDown");
        }

        public static void Wait(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / Step - 1e-6);
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        public static void Frame()
        {
            keysDown = keysPending;
            keysPending = new HashSet<KeyCode>();
            for (bool any = true; any;)
            {
                any = false;
                foreach (MonoBehaviour mb in ActiveBehaviours())
                    if (mb.awoken && !mb.started && !mb.Dead && mb.gameObject.activeInHierarchy)
                    {
                        mb.started = any = true;
                        Send(mb, "Start");
                    }
            }
            foreach (MonoBehaviour mb in ActiveBehaviours())
                if (mb.started && !mb.Dead && mb.gameObject.activeInHierarchy) Send(mb, "Update");
            foreach (Scheduled item in scheduled.Where(s => s.due <= time + 1e-6).ToList())
            {
                scheduled.Remove(item);
                if (item.owner.Dead) continue;
                if (item.routine != null) Resume(item.owner, item.routine);
                else Send(item.owner, item.method);
            }
            keysDown.Clear();
            while (doomed.Count > 0)
            {
                List<GameObject> list = doomed.ToList();
                doomed.Clear();
                foreach (GameObject go in list) DestroyNow(go);
            }
            if (pendingScene != null) ChangeScene();
            frameCount++;
            // Unlike Unity, where Time.time grows by each frame's real length, the clock here
            // advances by exactly Step per frame: 0.02 after the first frame, 1.0 after fifty.
            time = frameCount * (double)Step;
        }

        /// <summary>Runs a call as Unity runs a script's code: an exception goes to the log and the frame goes on.</summary>
        public static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Report(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
            }
        }

        public static void Write(string line)
        {
            Log.Add(line);
            Echo?.Invoke(line);
        }

        internal static void Register(GameObject go) => objects.Add(go);

        internal static void Schedule(MonoBehaviour owner, string method, IEnumerator routine, double delay) =>
            scheduled.Add(new Scheduled { owner = owner, method = method, routine = routine, due = time + delay });

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            bool more = false;
            Run(() => more = routine.MoveNext());
            if (!more) return;
            double wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
            // Any yield other than WaitForSeconds resumes on the next frame, since half a step is
            // due before the next check. Unlike Unity, a yielded coroutine or IEnumerator is not
            // waited on until it ends.
            Schedule(owner, null, routine, wait > 0 ? wait : Step / 2);
        }

        internal static void Activate(GameObject go)
        {
            Wake(go, false);
            foreach (GameObject child in go.children.ToList())
                if (child.activeSelf && go.activeInHierarchy) Activate(child);
        }

        internal static GameObject CloneTree(GameObject source, Vector3 position)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = Copy(source, null, map);
            root.name = source.name + "(Clone)";
            root.transform.position = position;
            foreach (MonoBehaviour mb in map.Values.OfType<MonoBehaviour>())
                for (Type t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(mb) is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(mb, mapped);
            if (!building && root.activeInHierarchy) Activate(root);
            return root;
        }

        static GameObject Copy(GameObject source, GameObject parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name) { parent = parent, activeSelf = source.activeSelf };
            parent?.children.Add(go);
            map[source] = go;
            go.components.Clear();
            foreach (Component c in source.components)
            {
                Component copy = c.CopyFor(go);
                map[c] = copy;
                go.components.Add(copy);
                if (copy is Transform t) go.transform = t;
                if (copy is MonoBehaviour mb) mb.awoken = mb.started = false;
            }
            foreach (GameObject child in source.children) Copy(child, go, map);
            return go;
        }

        static void Wake(GameObject go, bool onlyNew)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (go.destroyed || !go.activeInHierarchy) return;
                if (!mb.awoken)
                {
                    mb.awoken = true;
                    Send(mb, "Awake");
                }
                else if (onlyNew) continue;
                Send(mb, "OnEnable");
            }
        }

        static void ChangeScene()
        {
            string name = pendingScene;
            pendingScene = null;
            if (!builders.TryGetValue(name, out Action build))
            {
                Write($"Scene '{name}' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject go in objects.ToList())
                if (!go.destroyed && !Root(go).keep) DestroyNow(go);
            int first = objects.Count;
            Scene = name;
            ScenesLoaded++;
            building = true;
            try
            {
                build();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in objects.Skip(first).ToList())
                if (!go.destroyed && go.activeInHierarchy) Wake(go, true);
        }

        static GameObject Root(GameObject go) => go.parent == null ? go : Root(go.parent);

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            foreach (GameObject child in go.children.ToList()) DestroyNow(child);
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>())
                if (mb.awoken) Send(mb, "OnDestroy");
            go.destroyed = true;
            objects.Remove(go);
            go.parent?.children.Remove(go);
        }

        static List<MonoBehaviour> ActiveBehaviours() =>
            objects.Where(o => !o.destroyed && o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        static void Send(MonoBehaviour mb, string message)
        {
            Type type = mb.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                messages[(type, message)] = method;
            }
            // A message method that returns IEnumerator is invoked, but its iterator is dropped
            // and its body never runs, unlike Unity, which runs such a Start as a coroutine.
            if (method != null) Run(() => method.Invoke(mb, null));
        }

        static void Report(Exception e)
        {
            StackFrame frame = new StackTrace(e).GetFrames().FirstOrDefault(f =>
                f.GetMethod()?.DeclaringType?.Assembly.GetName().Name == "Assembly-CSharp");
            MethodBase where = frame?.GetMethod();
            // Unlike Unity's console, which prints a full stack trace, the log gets one line: the
            // exception type, its message and the first method from the Assembly-CSharp assembly,
            // if there is one.
            Write($"{e.GetType().Name}: {e.Message}" + (where != null ? $" (at {where.DeclaringType.Name}.{where.Name})" : ""));
        }
    }
}
