// Stand-in for Unity's player loop: the host (example/, tests/) registers scenes and steps frames
// of simulated time; messages reach MonoBehaviours by name through reflection, as Unity's do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public float repeat;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        private static readonly List<MonoBehaviour> pending = new List<MonoBehaviour>();
        private static int building;
        private static string sceneToLoad;
        internal static int frame;
        internal static bool tapDown, escapeDown;

        /// <summary>Scene builders by name, as the build settings list scenes.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static bool QuitRequested;

        /// <summary>Builds a scene: the builder wires fields, then Awake/OnEnable run in creation order.</summary>
        public static void Build(string scene)
        {
            building++;
            try
            {
                Scenes[scene]();
            }
            finally
            {
                building--;
            }
            if (building > 0) return;
            List<MonoBehaviour> created = pending.ToList();
            pending.Clear();
            foreach (MonoBehaviour b in created) Activate(b);
        }

        internal static void LoadScene(string scene)
        {
            sceneToLoad = scene;
        }

        /// <summary>Runs one frame: physics, Start, Update, invokes, coroutines, animators.</summary>
        public static void Frame(bool tap = false, bool escape = false)
        {
            tapDown = tap || escape;
            escapeDown = escape;
            frame++;
            Time.realtimeSinceStartup += FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> live = components.OfType<MonoBehaviour>().ToList();
            if (Time.deltaTime > 0)
            {
                foreach (MonoBehaviour b in live) if (b.isActiveAndEnabled) Send(b, "FixedUpdate");
                Physics.Step(Time.deltaTime);
            }
            foreach (MonoBehaviour b in live)
            {
                if (b.isActiveAndEnabled && !b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (MonoBehaviour b in live) if (b.isActiveAndEnabled && b.started) Send(b, "Update");
            foreach (Invocation i in invokes.Where(i => i.due <= Time.time).ToList())
            {
                if (i.repeat < 0) invokes.Remove(i);
                else i.due += Math.Max(i.repeat, FrameTime);
                if (!i.owner.destroyed) Send(i.owner, i.method);
            }
            foreach (Coroutine c in routines.ToList())
            {
                if (c.wakeFrame <= frame && c.wakeTime <= Time.time && routines.Contains(c)) Resume(c);
            }
            foreach (Animator a in components.OfType<Animator>().ToList()) if (a.isActiveAndEnabled) a.Update(Time.deltaTime);
            tapDown = escapeDown = false;
            if (sceneToLoad != null)
            {
                string scene = sceneToLoad;
                sceneToLoad = null;
                foreach (GameObject go in objects.Where(o => !o.transform.root.gameObject.keep).ToList()) Destroy(go);
                Build(scene);
            }
        }

        /// <summary>Sends a message to every active behaviour, as the player does for pause and focus.</summary>
        public static void Broadcast(string message, params object[] args)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) if (b.isActiveAndEnabled) Send(b, message, args);
        }

        /// <summary>Drops every object without messages, for a fresh start in the same process.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects) go.destroyed = true;
            foreach (Component c in components) c.destroyed = true;
            objects.Clear();
            components.Clear();
            invokes.Clear();
            routines.Clear();
            pending.Clear();
            Physics.contacts.Clear();
            sceneToLoad = null;
            QuitRequested = false;
            Time.timeScale = 1f;
        }

        internal static void Added(Component c)
        {
            components.Add(c);
            if (c is MonoBehaviour b)
            {
                if (building > 0) pending.Add(b);
                else Activate(b);
            }
        }

        private static void Activate(MonoBehaviour b)
        {
            if (b.destroyed || !b.gameObject.activeInHierarchy) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.isActiveAndEnabled && !b.onEnableSent)
            {
                b.onEnableSent = true;
                Send(b, "OnEnable");
            }
        }

        private static void Deactivate(MonoBehaviour b, bool stopRoutines)
        {
            if (!b.onEnableSent) return;
            b.onEnableSent = false;
            if (stopRoutines) b.StopAllCoroutines();
            Send(b, "OnDisable");
        }

        internal static void Refresh(GameObject go)
        {
            if (building > 0) return;
            foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (b.isActiveAndEnabled) Activate(b);
                else Deactivate(b, !b.gameObject.activeInHierarchy);
            }
        }

        internal static void Destroy(Object target)
        {
            if (target == null) return;
            GameObject go = target as GameObject;
            List<Component> doomed = go != null ? go.GetComponentsInChildren<Component>(true).ToList() : new List<Component> { (Component)target };
            foreach (MonoBehaviour b in doomed.OfType<MonoBehaviour>()) Deactivate(b, true);
            foreach (MonoBehaviour b in doomed.OfType<MonoBehaviour>()) if (b.awoken) Send(b, "OnDestroy");
            foreach (Component c in doomed)
            {
                c.destroyed = true;
                components.Remove(c);
                invokes.RemoveAll(i => (object)i.owner == c);
                routines.RemoveAll(r => (object)r.owner == c);
            }
            if (go == null) return;
            MarkDestroyed(go);
            go.transform.SetParent(null, false);
        }

        private static void MarkDestroyed(GameObject go)
        {
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
            go.destroyed = true;
            objects.Remove(go);
        }

        internal static void Resume(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext())
                {
                    routines.Remove(c);
                    return;
                }
            }
            catch (Exception e)
            {
                routines.Remove(c);
                Report(e);
                return;
            }
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            c.wakeFrame = frame + 1;
            c.wakeTime = wait != null ? Time.time + wait.seconds : 0f;
        }

        /// <summary>Calls the named method, private ones included, if the behaviour has one.</summary>
        public static void Send(MonoBehaviour b, string method, params object[] args)
        {
            var key = (b.GetType(), method, args.Length);
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = b.GetType(); t != null && m == null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                }
                methods[key] = m;
            }
            if (m == null) return;
            try
            {
                object result = m.Invoke(b, args);
                if (result is IEnumerator routine) b.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
        }

        /// <summary>Exceptions thrown by game code are logged and the frame goes on, as in Unity.</summary>
        private static void Report(Exception e)
        {
            Console.Error.WriteLine(e);
        }
    }
}
