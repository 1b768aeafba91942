// Stand-in for the Unity engine (not to be had here): the frame loop. Engine.Run is the one
// entry a host uses to let time pass; a frame is 0.01 s of simulated time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done, atEndOfFrame;
        internal int readyFrame;
        internal double readyTime;

        internal void Step()
        {
            if (done || !routine.MoveNext()) { done = true; return; }
            // Only WaitForEndOfFrame and WaitForSeconds are told apart here; any other yielded
            // value, a Coroutine included, resumes on the next frame, whereas Unity makes a
            // routine that yields a Coroutine wait until that one has finished.
            atEndOfFrame = routine.Current is WaitForEndOfFrame;
            readyFrame = atEndOfFrame ? Engine.frame : Engine.frame + 1;
            readyTime = routine.Current is WaitForSeconds w ? Engine.time + w.seconds : 0;
        }
    }

    public static class Engine
    {
        /// <summary>
        /// Each frame adds exactly this much simulated time, so a WaitForSeconds(0.4f) is ready 40
        /// frames after it is yielded; in Unity the time per frame varies.
        /// </summary>
        public const float frameSeconds = 0.01f;
        internal static int frame;
        internal static double time => frame * (double)frameSeconds;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, double due, int frame)> invokes = new List<(MonoBehaviour, string, double, int)>();
        internal static readonly HashSet<Object> toDestroy = new HashSet<Object>();
        internal static string sceneToLoad, activeScene = "";
        static bool loading;

        /// <summary>Runs frames until the given simulated time has passed (one frame at least).</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / frameSeconds));
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>Destroys every object and forgets the scene, time and pending calls: a new run.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray()) DestroyNow(go);
            routines.Clear();
            invokes.Clear();
            toDestroy.Clear();
            sceneToLoad = null;
            activeScene = "";
            frame = 0;
            Input.Clear();
            PlayerPrefs.Forget();
            SceneManager.ClearListeners();
        }

        static void Frame()
        {
            frame++;
            foreach (var b in Behaviours().Where(b => !b.started).ToList())
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (var b in Behaviours().Where(b => b.started).ToList()) Send(b, "Update");

            foreach (var call in invokes.Where(i => i.frame < frame && i.due <= time + 1e-6).ToList())
            {
                invokes.Remove(call);
                if (call.owner != null) Send(call.owner, call.method);
            }
            Resume(false);
            Resume(true);
            Input.keyDown = null;

            foreach (var obj in toDestroy.ToList()) DestroyNow(obj);
            toDestroy.Clear();

            if (sceneToLoad != null)
            {
                var scene = sceneToLoad;
                sceneToLoad = null;
                foreach (var go in objects.Where(o => o.transform.parent == null && !o.persistent).ToList()) DestroyNow(go);
                activeScene = scene;
                loading = true;
                // Objects made by loaded listeners are woken only after every listener returns,
                // since Wake does nothing while loading is set; in Unity a scene's objects get
                // Awake before its sceneLoaded callbacks run.
                try { SceneManager.RaiseLoaded(); }
                finally { loading = false; }
                foreach (var go in objects.Where(o => o.transform.parent == null).ToList()) Wake(go);
            }
        }

        static void Resume(bool endOfFrame)
        {
            routines.RemoveAll(r => r.done || r.owner == null || !r.owner.gameObject.activeInHierarchy);
            foreach (var r in routines.ToList())
                if (r.atEndOfFrame == endOfFrame && r.readyFrame <= frame && r.readyTime <= time + 1e-6) r.Step();
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>())
                .Where(b => b.awoken && b.enabled && !b.destroyed);

        /// <summary>Awake for the not yet awoken behaviours of an active object and its children.</summary>
        internal static void Wake(GameObject go)
        {
            if (loading || !go.activeInHierarchy) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
                if (!b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
            foreach (var child in go.transform.children.ToList()) Wake(child.gameObject);
        }

        /// <summary>Calls a message method by name, private ones included, if the behaviour has it.</summary>
        public static void Send(MonoBehaviour target, string method, params object[] args)
        {
            for (var t = target.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                if (m == null) continue;
                try { m.Invoke(target, args); }
                catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
                return;
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                go.transform.SetParent(null, false);
                foreach (var c in go.components) c.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }
    }
}
