// Stand-in only (no Unity counterpart): the frame loop that Unity's player runs — posted work, Start, Update, coroutines, LateUpdate, destroys.
using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace UnityEngine {
    public static class EngineHost {
        private struct PendingDestroy {
            public Object target;
            public float time;
        }

        private static readonly List<GameObject> s_objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        private static readonly List<PendingDestroy> s_destroys = new List<PendingDestroy>();
        private static readonly Queue<Action> s_posted = new Queue<Action>();
        private static volatile bool s_quit;
        private static int s_loopThread = -1;

        /// <summary>Frames per second that Run aims at when Application.targetFrameRate is not set.</summary>
        public const int DEFAULT_FRAME_RATE = 60;

        /// <summary>Seconds of game time between FixedUpdate calls, and the most of them one frame runs.</summary>
        private const float FIXED_STEP = 0.02f;
        private const int MAX_FIXED_STEPS = 16;
        private static float s_fixedTime;

        /// <summary>Runs one frame: posted actions, Start of new components, FixedUpdate (per 0.02 s of game time), Update, coroutines, LateUpdate, destroys.</summary>
        public static void Step(float deltaSeconds) {
            s_loopThread = Thread.CurrentThread.ManagedThreadId;
            Time.Advance(deltaSeconds);
            RunPosted();

            var behaviours = s_behaviours.ToArray();
            foreach (var mb in behaviours) {
                if (!mb._destroyed && !mb._started && mb.isActiveAndEnabled) {
                    mb._started = true;
                    Lifecycle.Call(mb, "Start");
                }
            }
            s_fixedTime += Time.deltaTime;
            for (int i = 0; s_fixedTime >= FIXED_STEP; i++) {
                s_fixedTime -= FIXED_STEP;
                if (i >= MAX_FIXED_STEPS) { s_fixedTime = 0f; break; }
                foreach (var mb in behaviours) {
                    if (!mb._destroyed && mb._started && mb.isActiveAndEnabled) { Lifecycle.Call(mb, "FixedUpdate"); }
                }
            }
            foreach (var mb in behaviours) {
                if (!mb._destroyed && mb._started && mb.isActiveAndEnabled) { Lifecycle.Call(mb, "Update"); }
            }
            foreach (var co in s_coroutines.ToArray()) {
                if (co.done) { continue; }
                if (co.owner._destroyed) { co.Stop(); continue; }
                if (co.IsReady()) { co.Advance(); }
            }
            s_coroutines.RemoveAll(c => c.done);
            foreach (var mb in behaviours) {
                if (!mb._destroyed && mb._started && mb.isActiveAndEnabled) { Lifecycle.Call(mb, "LateUpdate"); }
            }
            RunDestroys();
        }

        /// <summary>Loops frames at about the target frame rate, real time, until Application.Quit().</summary>
        public static void Run() {
            s_quit = false;
            var clock = Stopwatch.StartNew();
            double last = clock.Elapsed.TotalSeconds;
            while (!s_quit) {
                double now = clock.Elapsed.TotalSeconds;
                Step((float)(now - last));
                last = now;
                int rate = Application.targetFrameRate > 0 ? Application.targetFrameRate : DEFAULT_FRAME_RATE;
                double wait = 1.0 / rate - (clock.Elapsed.TotalSeconds - now);
                if (wait > 0) { Thread.Sleep(TimeSpan.FromSeconds(wait)); }
            }
            foreach (var mb in s_behaviours.ToArray()) {
                if (!mb._destroyed) { Lifecycle.Call(mb, "OnApplicationQuit"); }
            }
            PlayerPrefs.Save();
        }

        /// <summary>Thread-safe: the action runs on the frame loop at the start of the next frame.</summary>
        public static void Post(Action action) {
            lock (s_posted) { s_posted.Enqueue(action); }
        }

        /// <summary>For tests: destroys every object, clears time, posted work, scenes, loaded resources and the PlayerPrefs cache.</summary>
        public static void Reset() {
            // An object made while others are destroyed (a singleton asked for in an OnDestroy) is destroyed too.
            for (var roots = Roots(); roots.Length > 0; roots = Roots()) {
                foreach (var go in roots) { go.DestroyNow(); }
            }
            s_objects.Clear();
            s_behaviours.Clear();
            s_coroutines.Clear();
            s_destroys.Clear();
            lock (s_posted) { s_posted.Clear(); }
            s_quit = false;
            s_fixedTime = 0f;
            s_loopThread = -1;
            Time.ResetClock();
            SceneManagement.SceneManager.ResetScenes();
            PlayerPrefs.Reload();
            Resources.ClearCache();
        }

        private static GameObject[] Roots() {
            return s_objects.Where(go => !go._destroyed && go.transform.parent == null).ToArray();
        }

        internal static void Quit() { s_quit = true; }

        /// <summary>True on the thread that runs the frames (or on any thread before the first frame).</summary>
        internal static bool OnLoopThread {
            get { return s_loopThread == -1 || s_loopThread == Thread.CurrentThread.ManagedThreadId; }
        }

        /// <summary>Sends OnApplicationPause(paused) to every live script, as Unity does when the app goes to or from the background.</summary>
        public static void SendApplicationPause(bool paused) {
            foreach (var mb in s_behaviours.ToArray()) {
                if (!mb._destroyed) { Lifecycle.Call(mb, "OnApplicationPause", paused); }
            }
        }

        private static void RunPosted() {
            Action[] actions;
            lock (s_posted) {
                actions = s_posted.ToArray();
                s_posted.Clear();
            }
            foreach (var a in actions) {
                try { a(); } catch (Exception e) { Debug.LogException(e); }
            }
        }

        private static void RunDestroys() {
            var due = new List<Object>();
            for (int i = s_destroys.Count - 1; i >= 0; i--) {
                if (s_destroys[i].time <= Time.time) {
                    due.Insert(0, s_destroys[i].target);
                    s_destroys.RemoveAt(i);
                }
            }
            foreach (var o in due) {
                if (!o._destroyed) { o.DestroyNow(); }
            }
        }

        internal static void ScheduleDestroy(Object target, float delay) {
            if (target is GameObject || target is Component) {
                target._destroyScheduled = true;
                s_destroys.Add(new PendingDestroy { target = target, time = Time.time + delay });
            } else {
                target.DestroyNow();
            }
        }

        internal static void Register(GameObject go) { s_objects.Add(go); }
        internal static void Unregister(GameObject go) { s_objects.Remove(go); }
        internal static void Register(MonoBehaviour mb) { s_behaviours.Add(mb); }
        internal static void Unregister(MonoBehaviour mb) { s_behaviours.Remove(mb); }
        internal static void AddCoroutine(Coroutine co) { s_coroutines.Add(co); }

        internal static GameObject[] AllGameObjects() { return s_objects.ToArray(); }
    }
}
