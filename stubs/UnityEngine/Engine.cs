// Stand-in for the Unity player loop (UnityEngine): one static loop that the host (play/) steps a
// frame at a time. It calls the script messages (Awake, Start, FixedUpdate, Update, LateUpdate,
// OnDestroy), runs coroutines and Invoke timers, the frame hooks of other stand-ins (tweens, Fungus
// blocks), deferred Destroy and the end-of-frame scene load. Also Coroutine and WaitForSeconds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float waitUntil;
        internal Coroutine waitFor;
        internal bool done;
        internal int steppedFrame;
    }

    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour mb, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static float fixedClock;

        /// <summary>Seconds since the loop began.</summary>
        public static float time { get; private set; }
        public static int frameCount { get; private set; }
        /// <summary>Exceptions thrown by scripts so far; each is printed on standard error.</summary>
        public static int ErrorCount { get; private set; }
        /// <summary>Work of other stand-ins that runs each frame after coroutines (tweens, Fungus blocks).</summary>
        public static event Action FrameHooks;
        internal static bool inFixedUpdate, building;
        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>Host: objects made until EndScene wait for their Awake, so that their fields can be wired first.</summary>
        public static void BeginScene() => building = true;

        /// <summary>Host: Awake for every active script made since BeginScene, in creation order.</summary>
        public static void EndScene()
        {
            building = false;
            foreach (var go in objects.ToList()) go.WakeIfActive();
        }

        /// <summary>Clears every object and timer; the next frames start from nothing.</summary>
        public static void Reset()
        {
            foreach (var go in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(go);
            objects.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear();
            time = 0; frameCount = 0; fixedClock = 0; ErrorCount = 0;
            Application.quitRequested = false;
        }

        public static void ReportError(Exception e)
        {
            if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            ErrorCount++;
            Console.Error.WriteLine("ERROR: " + e);
        }

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .Where(x => x.Name == name && x.GetParameters().Length <= 1)
                     .OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = m;
        }

        /// <summary>Calls a script's message by name (any visibility); an exception is reported and the frame goes on.</summary>
        internal static void Call(MonoBehaviour mb, string name, object arg = null)
        {
            var m = Find(mb.GetType(), name);
            if (m == null) return;
            try
            {
                var r = m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null);
                if (r is IEnumerator e) StartCoroutine(mb, e);
            }
            catch (Exception e) { ReportError(e); }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.steppedFrame = frameCount;
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
                switch (c.routine.Current)
                {
                    case WaitForSeconds w: c.waitUntil = time + w.seconds; break;
                    case Coroutine inner: c.waitFor = inner; break;
                    case IEnumerator nested: c.waitFor = StartCoroutine(c.owner, nested); break;
                }
            }
            catch (Exception e) { c.done = true; ReportError(e); }
        }

        internal static void StopCoroutinesOf(object owner)
        {
            foreach (var c in coroutines)
                if (ReferenceEquals(c.owner, owner) || (owner is GameObject g && ReferenceEquals(c.owner.gameObject, g))) c.done = true;
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float t) => invokes.Add((mb, method, time + t));

        internal static void ScheduleDestroy(Object obj, float t) => destroys.Add((obj, time + t));

        static IEnumerable<MonoBehaviour> Live()
        {
            foreach (var go in objects.ToList())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (var c in go.components.ToList())
                    if (c is MonoBehaviour mb && !mb.destroyed && mb.enabled) yield return mb;
            }
        }

        /// <summary>Runs one frame: Start, FixedUpdate (0.02 s steps), Update, coroutines and Invoke,
        /// the frame hooks, LateUpdate, then deferred destroys and a pending scene load.</summary>
        public static void Frame()
        {
            frameCount++;
            time += FrameTime;
            foreach (var mb in Live()) if (!mb.started) { mb.started = true; Call(mb, "Start"); }
            inFixedUpdate = true;
            while (fixedClock + Time.fixedDeltaTime <= time + 1e-6f)
            {
                fixedClock += Time.fixedDeltaTime;
                foreach (var mb in Live()) if (mb.started) Call(mb, "FixedUpdate");
            }
            inFixedUpdate = false;
            foreach (var mb in Live()) if (mb.started) Call(mb, "Update");

            foreach (var c in coroutines.ToList())
            {
                if (c.done || c.steppedFrame == frameCount) continue;
                if (c.owner == null || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                if (c.waitFor != null) { if (!c.waitFor.done) continue; c.waitFor = null; }
                if (time + 1e-6f < c.waitUntil) continue;
                Step(c);
            }
            coroutines.RemoveAll(c => c.done);

            foreach (var inv in invokes.Where(i => i.at <= time + 1e-6f).ToList())
            {
                invokes.Remove(inv);
                if (inv.mb != null) Call(inv.mb, inv.method);
            }

            FrameHooks?.Invoke();
            foreach (var mb in Live()) if (mb.started) Call(mb, "LateUpdate");
            EndOfFrame();
            Input.EndFrame();
        }

        static void EndOfFrame()
        {
            foreach (var d in destroys.Where(d => d.at <= time + 1e-6f).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.obj);
            }
            SceneManagement.SceneManager.LoadPending();
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var g in go.SelfAndDescendants().Reverse().ToList())
                {
                    foreach (var c in g.components)
                    {
                        if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
                        c.destroyed = true;
                    }
                    g.destroyed = true;
                    objects.Remove(g);
                    StopCoroutinesOf(g);
                }
                go.transform.parentT?.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        /// <summary>Every root object that is not kept is destroyed (used by a scene load).</summary>
        internal static void ClearScene()
        {
            foreach (var go in objects.Where(g => g.transform.parent == null && !g.keep).ToList()) DestroyNow(go);
            destroys.RemoveAll(d => d.obj.destroyed);
        }
    }
}
