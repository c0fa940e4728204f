// Stand-in for Unity's engine (UnityEngine): the player loop that drives the scripts as Unity does.
// Awake when a component first becomes active, OnEnable/OnDisable, Start before its first Update,
// Update once a frame, coroutines, OnDestroy, scene loads and application messages. Components run
// in the order they were created. The start (host/) registers the scenes and calls Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Game time moves exactly 1/60 s each Step however long the frame really takes, unlike
        /// Unity, where time follows the measured frame duration.
        /// </summary>
        public const float frameTime = 1f / 60f;

        internal static List<GameObject> objects = new List<GameObject>();
        static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
        static int deferDepth;
        internal static bool buildingAssets;
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string pendingScene;
        static bool firstSceneLoaded;
        static List<Routine> routines = new List<Routine>();
        static List<KeyValuePair<float, Action>> timers = new List<KeyValuePair<float, Action>>();
        static List<Object> destroyQueue = new List<Object>();
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        public static string sceneName;
        public static int frameCount;
        public static float time;
        public static List<string> errors = new List<string>();

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Every object of the loaded scenes, in the order they were made.</summary>
        public static List<GameObject> Scene { get { return objects.Where(o => !o.destroyed).ToList(); } }

        /// <summary>Objects made inside build are assets, such as prefabs: they never run.</summary>
        public static void BuildAssets(Action build)
        {
            buildingAssets = true;
            try { build(); } finally { buildingAssets = false; }
        }

        public static void LoadScene(string name) { pendingScene = name; }

        /// <summary>A callback from outside the scripts (a plug-in, the device) at the start of a later frame.</summary>
        public static void After(float seconds, Action action)
        {
            timers.Add(new KeyValuePair<float, Action>(time + seconds, action));
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / frameTime);
            for (int i = 0; i < frames; i++) Step();
        }

        public static bool RunUntil(Func<bool> done, float maxSeconds)
        {
            for (float t = 0; t < maxSeconds; t += frameTime)
            {
                if (done()) return true;
                Step();
            }
            return done();
        }

        public static void Step()
        {
            if (pendingScene != null) DoLoadScene();
            frameCount++;
            time = frameCount * frameTime;

            var due = timers.Where(t => t.Key <= time).ToList();
            foreach (var t in due) timers.Remove(t);
            foreach (var t in due) Guard(t.Value);

            int count = behaviours.Count;
            for (int i = 0; i < count; i++)
            {
                MonoBehaviour mb = behaviours[i];
                if (mb.started || !mb.awoken || !Live(mb) || !mb.enabled || !mb.go.activeInHierarchy) continue;
                mb.started = true;
                if (Call(mb, "Start") is IEnumerator e) StartRoutine(mb, e);
            }
            count = behaviours.Count;
            for (int i = 0; i < count; i++)
            {
                MonoBehaviour mb = behaviours[i];
                // Only Start and Update are sent each frame; LateUpdate and FixedUpdate never are,
                // unlike Unity, which calls them every frame and on the fixed timestep.
                if (mb.started && Live(mb) && mb.enabled && mb.go.activeInHierarchy) Call(mb, "Update");
            }

            foreach (Routine r in routines.ToArray())
                if (!r.done && r.Ready()) Advance(r);
            foreach (Routine r in routines.Where(r => r.endOfFrame).ToArray())
            {
                r.endOfFrame = false;
                if (!r.done) Advance(r);
            }
            routines.RemoveAll(r => r.done);

            foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
            destroyQueue.Clear();
            behaviours.RemoveAll(b => b.destroyed);
        }

        public static void SetFocus(bool focus)
        {
            // OnApplicationPause is never sent by this stub; Unity also sends it when the
            // application pauses and resumes.
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (Live(mb) && mb.go.activeInHierarchy) Call(mb, "OnApplicationFocus", focus);
        }

        /// <summary>The program quits: scripts are told, PlayerPrefs are written and every object goes.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (Live(mb)) Call(mb, "OnApplicationQuit");
            PlayerPrefs.Save();
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
        }

        internal static T FindAny<T>() where T : Component
        {
            foreach (GameObject go in objects)
                if (!go.destroyed && go.activeInHierarchy && go.GetComponent<T>() is T found) return found;
            return null;
        }

        static bool Live(MonoBehaviour mb) { return !mb.destroyed && !mb.go.destroyed; }

        static void DoLoadScene()
        {
            string name = sceneName = pendingScene;
            pendingScene = null;
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
            Defer(scenes[name]);
            if (firstSceneLoaded) return;
            firstSceneLoaded = true;
            string stubs = typeof(Engine).Assembly.GetName().Name;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a.GetReferencedAssemblies().All(n => n.Name != stubs)) continue;
                foreach (Type t in a.GetTypes())
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                        if (m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>() is var at && at != null
                            && at.loadType == RuntimeInitializeLoadType.AfterSceneLoad)
                            Guard(() => m.Invoke(null, null));
            }
        }

        /// <summary>Objects made inside build wake together when it ends, as a scene's or a copy's do.</summary>
        internal static void Defer(Action build)
        {
            deferDepth++;
            try { build(); }
            finally
            {
                if (--deferDepth == 0)
                {
                    var woken = pendingAwake.ToList();
                    pendingAwake.Clear();
                    foreach (MonoBehaviour mb in woken)
                        if (Live(mb) && mb.go.activeInHierarchy) Awaken(mb);
                }
            }
        }

        internal static void Register(GameObject go) { if (!go.isAsset) objects.Add(go); }

        internal static void Added(Component c)
        {
            if (!(c is MonoBehaviour mb) || c.go.isAsset) return;
            behaviours.Add(mb);
            if (deferDepth > 0) pendingAwake.Add(mb);
            else if (c.go.activeInHierarchy) Awaken(mb);
        }

        static void Awaken(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.onEnableCalled && Live(mb) && mb.go.activeInHierarchy)
            {
                mb.onEnableCalled = true;
                Call(mb, "OnEnable");
            }
        }

        static void Disable(MonoBehaviour mb)
        {
            StopRoutines(mb);
            if (!mb.onEnableCalled) return;
            mb.onEnableCalled = false;
            Call(mb, "OnDisable");
        }

        static IEnumerable<MonoBehaviour> Scripts(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) yield return mb;
            foreach (Transform child in go.transform.children.ToArray())
                if (child.go.active)
                    foreach (MonoBehaviour mb in Scripts(child.go)) yield return mb;
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (go.isAsset || (deferDepth > 0 && nowActive)) return;
            foreach (MonoBehaviour mb in Scripts(go).ToList())
            {
                if (nowActive) Awaken(mb);
                else Disable(mb);
            }
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (!mb.awoken || mb.go.isAsset) return;
            if (mb.enabled) Awaken(mb);
            else if (mb.onEnableCalled)
            {
                mb.onEnableCalled = false;
                Call(mb, "OnDisable");
            }
        }

        internal static void QueueDestroy(Object obj) { destroyQueue.Add(obj); }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.go);
                foreach (Component c in go.components.ToArray()) DestroyComponent(c);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.go.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb && !mb.destroyed)
            {
                Disable(mb);
                if (mb.awoken) Call(mb, "OnDestroy");
            }
            c.destroyed = true;
        }

        static MethodInfo Find(Type type, string name, int args)
        {
            string key = type.FullName + ":" + name + ":" + args;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
                if (found != null) break;
            }
            methods[key] = found;
            return found;
        }

        /// <summary>Calls a message method of any access, as Unity does; an error is logged, not thrown.</summary>
        internal static object Call(MonoBehaviour mb, string name, object arg = null)
        {
            MethodInfo m = (arg != null ? Find(mb.GetType(), name, 1) : null) ?? Find(mb.GetType(), name, 0);
            if (m == null) return null;
            object result = null;
            Guard(() => result = m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null));
            return result;
        }

        static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                errors.Add(e.ToString());
                Console.Error.WriteLine("[error] " + e);
            }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator e)
        {
            if (owner.destroyed || !owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var r = new Routine { owner = owner };
            r.stack.Push(e);
            routines.Add(r);
            Advance(r);
            return r.handle;
        }

        internal static void StopRoutines(MonoBehaviour owner)
        {
            foreach (Routine r in routines) if (r.owner == (object)owner) r.done = true;
        }

        static void Advance(Routine r)
        {
            r.Clear();
            while (true)
            {
                IEnumerator top = r.stack.Peek();
                bool moved = false;
                Guard(() => moved = top.MoveNext());
                if (!moved)
                {
                    r.stack.Pop();
                    if (r.stack.Count == 0) { r.done = true; return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { r.stack.Push(nested); continue; }
                r.frame = frameCount;
                // Any other yielded value, such as an AsyncOperation, just waits one frame here,
                // unlike Unity, which waits until the operation finishes.
                if (y is WaitForSeconds w) r.until = time + w.seconds;
                else if (y is WaitForEndOfFrame) r.endOfFrame = true;
                else if (y is Coroutine c) r.waitFor = c.routine;
                return;
            }
        }

        internal sealed class Routine
        {
            public MonoBehaviour owner;
            public Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public Coroutine handle;
            public bool done, endOfFrame;
            public int frame;
            public float until = -1;
            public Routine waitFor;

            public Routine() { handle = new Coroutine { routine = this }; }

            public void Clear() { until = -1; waitFor = null; endOfFrame = false; }

            public bool Ready()
            {
                if (endOfFrame) return false;
                if (waitFor != null) return waitFor.done;
                if (until >= 0) return time >= until;
                return frameCount > frame;
            }
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction { internal Engine.Routine routine; }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }
}
