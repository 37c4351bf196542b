// Stand-in for the Unity player loop, for the host program and the tests (not part of Unity's API):
// it wakes components (Awake, OnEnable, Start, Update, OnDisable, OnDestroy), runs frames at a fixed
// step firing Invokes and coroutines, and swaps scenes built by registered builders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float FrameTime = 0.02f;

        internal sealed class Invocation
        {
            internal readonly MonoBehaviour target;
            internal readonly string method;
            internal readonly double due;
            internal Invocation(MonoBehaviour target, string method, double due) { this.target = target; this.method = method; this.due = due; }
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
        static readonly List<Behaviour> pendingWake = new List<Behaviour>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<string> sceneOrder = new List<string>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static int building;
        static long frames;
        static string pendingScene;

        internal static double now { get { return frames * (double)FrameTime; } }

        /// <summary>Exceptions thrown by the scripts' messages; logged and kept, as Unity logs them and goes on.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        public static IEnumerable<GameObject> Objects { get { return objects.Where(o => o.activeInHierarchy); } }

        public static void RegisterScene(string name, Action builder)
        {
            builders[name] = builder;
            if (!sceneOrder.Contains(name)) sceneOrder.Add(name);
        }

        /// <summary>Runs a builder, then wakes what it made, as Unity wakes a scene once it is deserialised.</summary>
        public static void Build(Action builder)
        {
            building++;
            try { builder(); }
            finally { building--; }
            if (building > 0) return;
            var woken = pendingWake.ToList();
            pendingWake.Clear();
            foreach (var b in woken)
                if (b && b.gameObject.activeInHierarchy) Wake(b);
        }

        /// <summary>Destroys the objects not kept across loads and builds the named scene now.</summary>
        public static void LoadScene(string name)
        {
            if (!builders.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' has no builder");
            foreach (var root in objects.Where(o => o.transform.parent == null && !o.kept).ToList()) Destroy(root);
            Application.loadedLevelName = name;
            Build(builders[name]);
            // Unity passes the scene's build index, while here the argument is the scene's place
            // in registration order, zero for the first one registered.
            foreach (var b in Live()) Send(b, "OnLevelWasLoaded", sceneOrder.IndexOf(name));
        }

        internal static void LoadLevel(string name) { pendingScene = name; }

        /// <summary>Runs frames for that many seconds of game time.</summary>
        public static void Run(float seconds)
        {
            // Time moves in fixed 0.02 s steps, so Run(1) runs 50 frames, where Unity's frame
            // length varies.
            for (long n = (long)Math.Round(seconds / FrameTime); n > 0; n--) Frame();
        }

        /// <summary>Destroys every object and forgets invokes, preferences and the time, for a fresh start in a test.</summary>
        public static void Reset()
        {
            foreach (var root in objects.Where(o => o.transform.parent == null).ToList()) Destroy(root);
            objects.Clear(); invokes.Clear(); routines.Clear(); loading.Clear(); pendingWake.Clear(); Errors.Clear();
            frames = 0;
            pendingScene = null;
            Application.loadedLevelName = string.Empty;
            PlayerPrefs.DeleteAll();
        }

        static void Frame()
        {
            frames++;
            foreach (var b in Live().Where(b => b.awoken && !b.started && b.isActiveAndEnabled).ToList())
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (var b in Live().Where(b => b.started).ToList())
                if (b && b.isActiveAndEnabled) Send(b, "Update");
            foreach (var i in invokes.Where(i => i.due <= now + 1e-6).OrderBy(i => i.due).ToList())
            {
                invokes.Remove(i);
                if (i.target) Send(i.target, i.method);
            }
            foreach (var co in routines.ToList())
                if (!co.Step()) routines.Remove(co);
            foreach (var op in loading.ToList())
            {
                // Progress rises by a fixed 0.3 per frame, capped at 0.9, so with activation
                // allowed the scene swaps on the third frame (0.3, 0.6, 0.9) whatever its size.
                // While allowSceneActivation is false it waits at 0.9, as in Unity.
                op.progress = Math.Min(0.9f, op.progress + 0.3f);
                if (op.progress >= 0.9f && op.allowSceneActivation) { loading.Remove(op); pendingScene = op.scene; op.Finish(); }
            }
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadScene(scene);
            }
        }

        static IEnumerable<Behaviour> Live() { return objects.ToList().SelectMany(o => o.components.OfType<Behaviour>().ToList()); }

        internal static void Added(Component c)
        {
            if (!(c is Behaviour b)) return;
            if (building > 0) pendingWake.Add(b);
            else if (c.gameObject.activeInHierarchy) Wake(b);
        }

        static void Wake(Behaviour b)
        {
            if (b.awoken) return;
            b.awoken = true;
            Send(b, "Awake");
            if (b && b.isActiveAndEnabled) Send(b, "OnEnable");
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (building > 0) return;
            foreach (var b in go.components.OfType<Behaviour>().ToList())
            {
                if (nowActive) { if (!b.awoken) Wake(b); else if (b.enabled) Send(b, "OnEnable"); }
                else if (b.awoken && b.enabled) Send(b, "OnDisable");
            }
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) ActivationChanged(child.gameObject, nowActive);
        }

        internal static void Destroy(Object o)
        {
            if (!o) return;
            if (o is GameObject go)
            {
                foreach (var child in go.transform.children.ToList()) Destroy(child.gameObject);
                foreach (var c in go.components.ToList()) DestroyComponent(c);
                go.destroyed = true;
                objects.Remove(go);
                go.transform.parent = null;
            }
            else if (o is Component c)
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is Behaviour b && b.awoken)
            {
                if (b.isActiveAndEnabled) Send(b, "OnDisable");
                Send(b, "OnDestroy");
            }
            c.destroyed = true;
            invokes.RemoveAll(i => i.target == c);
        }

        /// <summary>Calls a message method, public or private, as Unity does; an exception is logged.</summary>
        public static void Send(Component target, string method, params object[] args)
        {
            var m = FindMethod(target.GetType(), method, args.Length);
            if (m == null) return;
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e)
            {
                Errors.Add(e.InnerException);
                Debug.LogError(e.InnerException);
            }
        }

        static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (!methods.TryGetValue(key, out var found))
            {
                for (var t = type; t != null && found == null; t = t.BaseType)
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount);
                methods[key] = found;
            }
            return found;
        }
    }
}
