// Stand-in for the Unity engine's player loop: what the engine does between the game's
// handlers (Awake, Start, frames of 0.01 s, Invoke, coroutines, scene loads). Not a Unity type:
// the console player (host/) and the tests drive the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const double FrameSeconds = 0.01;
        const double Epsilon = 1e-6;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> toAwake = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> toStart = new List<MonoBehaviour>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<Routine> routines = new List<Routine>();
        static bool building;
        static string pendingScene;
        static int frame;

        /// <summary>Builds the named scene's objects; set by the scene table.</summary>
        public static Action<string> sceneBuilder;
        /// <summary>The names of the scenes in the build; the player sets them from the scene table.</summary>
        public static string[] scenes = { };
        /// <summary>Seconds of scaled time since the player started.</summary>
        public static double time { get; private set; }
        public static string activeScene { get; private set; }
        /// <summary>Set by Application.Quit: the player ends.</summary>
        public static bool quit { get; internal set; }
        /// <summary>The live objects of the loaded scenes.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public double repeat;
        }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double until = double.NaN;
            public int afterFrame = -1;
            public bool endOfFrame;
        }

        /// <summary>Back to a player that has loaded nothing, for a test of its own.</summary>
        public static void Reset()
        {
            objects.Clear();
            toAwake.Clear();
            toStart.Clear();
            invocations.Clear();
            routines.Clear();
            pendingScene = activeScene = null;
            time = 0;
            frame = 0;
            quit = false;
        }

        internal static void Added(MonoBehaviour mb)
        {
            if (building)
                toAwake.Add(mb);
            else
            {
                Call(mb, "Awake");
                toStart.Add(mb);
            }
        }

        public static void LoadScene(string name) => pendingScene = name;

        /// <summary>Carries out a pending LoadScene: every object not kept goes, the scene table
        /// builds the scene, and each new component has its Awake. Returns whether a scene loaded.</summary>
        public static bool ApplySceneLoad()
        {
            if (pendingScene == null)
                return false;
            while (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                foreach (GameObject go in objects.ToArray())
                    if (!go.transform.root.gameObject.keep)
                        go.DestroyTree();
                activeScene = name;
                building = true;
                try { sceneBuilder(name); }
                finally { building = false; }
                MonoBehaviour[] built = toAwake.ToArray();
                toAwake.Clear();
                foreach (MonoBehaviour mb in built)
                    Call(mb, "Awake");
                toStart.AddRange(built);
            }
            return true;
        }

        /// <summary>Start of each component that has not had it yet, before its first frame.</summary>
        public static void RunStarts()
        {
            while (toStart.Count > 0)
            {
                MonoBehaviour[] starting = toStart.ToArray();
                toStart.Clear();
                foreach (MonoBehaviour mb in starting)
                    if (!mb.destroyed)
                        Call(mb, "Start");
            }
        }

        /// <summary>One frame of 0.01 s: starts, due invokes, due coroutines, the end of the frame
        /// and a scene load asked for in it. Returns whether a scene loaded.</summary>
        public static bool Frame()
        {
            RunStarts();
            frame++;
            time += FrameSeconds * Time.timeScale;
            foreach (Invocation inv in invocations.ToArray())
            {
                while (invocations.Contains(inv) && !inv.owner.destroyed && inv.due <= time + Epsilon)
                {
                    if (inv.repeat < 0)
                        invocations.Remove(inv);
                    else
                        inv.due += Math.Max(inv.repeat, FrameSeconds);
                    Call(inv.owner, inv.method);
                }
            }
            foreach (Routine r in routines.ToArray())
                if (!r.endOfFrame && (r.afterFrame >= 0 ? frame > r.afterFrame : r.until <= time + Epsilon))
                    Step(r);
            return EndOfFrame();
        }

        /// <summary>The end of a frame or of a handler run outside one (a click): coroutines waiting
        /// for the end of the frame go on, then a scene load asked for takes effect.</summary>
        public static bool EndOfFrame()
        {
            foreach (Routine r in routines.ToArray())
                if (r.endOfFrame)
                    Step(r);
            invocations.RemoveAll(i => i.owner.destroyed);
            routines.RemoveAll(r => r.owner.destroyed);
            return ApplySceneLoad();
        }

        internal static void Schedule(MonoBehaviour owner, string method, float delay, float repeat)
        {
            invocations.Add(new Invocation { owner = owner, method = method, due = time + delay, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invocations.RemoveAll(i => i.owner == owner && i.method == method);
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method) =>
            invocations.Exists(i => i.owner == owner && i.method == method);

        /// <summary>Runs the coroutine at once up to its first yield.</summary>
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            if (owner.destroyed)
                return;
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            if (r.owner.destroyed || !routines.Contains(r))
                return;
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            object wait = r.body.Current;
            r.endOfFrame = wait is WaitForEndOfFrame;
            r.afterFrame = wait is WaitForSeconds ? -1 : frame;
            r.until = wait is WaitForSeconds w ? time + w.seconds : double.NaN;
        }

        /// <summary>Calls a method by name, private ones too, as Unity's messages and Invoke do.
        /// An exception is printed, as Unity's console does, and the game goes on.</summary>
        internal static void Call(MonoBehaviour target, string method)
        {
            MethodInfo m = null;
            for (Type t = target.GetType(); m == null && t != null; t = t.BaseType)
                m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            if (m == null)
            {
                if (method != "Awake" && method != "Start" && method != "OnDestroy")
                    Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + method + " couldn't be called.");
                return;
            }
            try
            {
                object result = m.Invoke(target, null);
                if (result is IEnumerator routine)
                    StartCoroutine(target, routine);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        public static void Report(Exception e)
        {
            Console.WriteLine(e.GetType().Name + ": " + e.Message);
            string trace = e.StackTrace;
            if (trace != null)
                foreach (string line in trace.Split('\n'))
                    if (!line.Contains(" System.") && !line.Contains("UnityEngine.Engine") && !line.Contains("InvokeStub"))
                        Console.WriteLine("  " + line.Trim());
        }
    }
}
