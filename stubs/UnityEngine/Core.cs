// Stand-in for the Unity engine, which can't be had here: the GameObject/Component hierarchy, the
// messages Unity sends (Awake, OnEnable, Start, Update, OnGUI, OnDisable, OnDestroy), coroutines and a
// player loop that the host drives. It lets the launcher's scripts run; it renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objName;

        public virtual string name { get { return objName; } set { objName = value; } }

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Compares references only, so unlike Unity's Equals a destroyed object is not Equals to
        /// null; only == and the bool conversion treat it as null.
        /// </summary>
        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var go in GameObject.all.ToArray())
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (var c in go.components)
                    if (c is T t)
                        return t;
            }
            return null;
        }

        /// <summary>
        /// Destroys at once, with OnDestroy sent inside the call; Unity defers destruction to the
        /// end of the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
                go.DestroyNow();
            else if (obj is Component c && c.gameObject)
                c.gameObject.RemoveComponent(c);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, where Unity's new GameObject(name) gets a
            // plain Transform.
            transform = new RectTransform();
            transform.owner = this;
            components.Add(transform);
            all.Add(this);
        }

        public Transform transform { get; private set; }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == active)
                return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy)
                HierarchyChanged(activeInHierarchy);
        }

        void HierarchyChanged(bool nowActive)
        {
            foreach (var c in components.ToArray())
            {
                if (!(c is MonoBehaviour mb))
                    continue;
                if (nowActive)
                    mb.Activate();
                else
                    mb.Deactivate();
            }
            foreach (var child in transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    child.gameObject.HierarchyChanged(nowActive);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.m_Type0) == null)
                    AddComponent(req.m_Type0);
            var c = (Component)Activator.CreateInstance(type);
            c.owner = this;
            components.Add(c);
            if (c is MonoBehaviour mb && activeInHierarchy)
                mb.Activate();
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t)
                    return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in components)
                if (type.IsInstanceOfType(c))
                    return c;
            return null;
        }

        internal void RemoveComponent(Component c)
        {
            if (c is MonoBehaviour mb)
                mb.Destroyed();
            components.Remove(c);
            c.destroyed = true;
        }

        internal void DestroyNow()
        {
            foreach (var child in transform.children.ToArray())
                child.gameObject.DestroyNow();
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb)
                    mb.Destroyed();
            foreach (var c in components)
                c.destroyed = true;
            transform.SetParent(null);
            destroyed = true;
            all.Remove(this);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition { get; set; }
        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }

        /// <summary>
        /// Reparenting sends no OnEnable or OnDisable here, unlike Unity, even when it changes
        /// whether the object is active in the hierarchy.
        /// </summary>
        public void SetParent(Transform p)
        {
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            parentTransform = p;
            if (p != null)
                p.children.Add(this);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>A direct child by name, or null.</summary>
        public Transform Find(string n)
        {
            // A name containing '/' is matched whole against one child, not split into a path as
            // Unity's Find does.
            foreach (var c in children)
                if (c.name == n)
                    return c;
            return null;
        }

        public void SetAsLastSibling()
        {
            if (parentTransform == null)
                return;
            parentTransform.children.Remove(this);
            parentTransform.children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
    }

    public class MonoBehaviour : Component
    {
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal bool awoken, started;
        bool isEnabled = true, live;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                if (awoken && !destroyed && gameObject.activeInHierarchy)
                {
                    live = value;
                    Send(value ? "OnEnable" : "OnDisable");
                }
            }
        }

        internal bool isActiveAndEnabled { get { return isEnabled && !destroyed && gameObject.activeInHierarchy; } }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            Coroutine.running.Add(co);
            co.Step();
            return co;
        }

        public void StopAllCoroutines()
        {
            foreach (var co in Coroutine.running)
                if (co.owner == this)
                    co.done = true;
        }

        internal void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                Send("Awake");
            }
            if (isEnabled && !live && gameObject.activeInHierarchy)
            {
                live = true;
                Send("OnEnable");
            }
        }

        /// <summary>Sends OnDisable once for the OnEnable sent, and stops the coroutines.</summary>
        internal void Deactivate()
        {
            if (!live)
                return;
            live = false;
            Send("OnDisable");
            StopAllCoroutines();
        }

        internal void Destroyed()
        {
            if (destroyed)
                return;
            Deactivate();
            if (awoken)
                Send("OnDestroy");
            StopAllCoroutines();
        }

        /// <summary>Calls the named message if this script declares it, as Unity does; an exception is logged.</summary>
        internal void Send(string message)
        {
            MethodInfo m;
            lock (messages)
            {
                var key = (GetType(), message);
                if (!messages.TryGetValue(key, out m))
                {
                    for (var t = GetType(); t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                        m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                    messages[key] = m;
                }
            }
            if (m == null)
                return;
            try
            {
                // Any message returning an IEnumerator runs as a coroutine here; Unity allows that
                // for Start but not for Awake or Update.
                if (m.Invoke(this, null) is IEnumerator routine)
                    StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// No FixedUpdate step runs in this loop, so a yielded WaitForFixedUpdate falls to Ready's
    /// default case and resumes on the next frame.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Always done, unlike Unity, where an operation reports false until its work finishes; a
        /// yielded one resumes as soon as Tick next checks it.
        /// </summary>
        public virtual bool isDone { get { return true; } }
    }

    /// <summary>
    /// Unlike Unity's, this does not implement IEnumerator, so Step does not start it as a nested
    /// routine and Ready polls keepWaiting instead.
    /// </summary>
    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal static readonly List<Coroutine> running = new List<Coroutine>();
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal bool done;
        object wait;
        float waitUntil;
        int yieldFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal void Step()
        {
            try
            {
                if (!routine.MoveNext())
                {
                    done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                done = true;
                return;
            }
            wait = routine.Current;
            yieldFrame = Time.frameCount;
            if (wait is WaitForSeconds w)
                waitUntil = Time.time + w.seconds;
            else if (wait is IEnumerator nested)
                wait = owner.StartCoroutine(nested);
        }

        bool Ready(bool endOfFrame)
        {
            if (endOfFrame || wait is WaitForEndOfFrame)
                return endOfFrame && wait is WaitForEndOfFrame;
            switch (wait)
            {
                case WaitForSeconds _: return Time.time >= waitUntil;
                case Coroutine c: return c.done;
                case AsyncOperation op: return op.isDone;
                case CustomYieldInstruction cy: return !cy.keepWaiting;
                default: return Time.frameCount > yieldFrame;
            }
        }

        /// <summary>Resumes the coroutines whose wait is over; at the end of a frame, those waiting for it.</summary>
        internal static void Tick(bool endOfFrame = false)
        {
            foreach (var co in running.ToArray())
            {
                if (!co.done && (!co.owner || !co.owner.gameObject.activeInHierarchy))
                    co.done = true;
                if (!co.done && co.Ready(endOfFrame))
                    co.Step();
            }
            running.RemoveAll(c => c.done);
        }
    }

    /// <summary>
    /// The host's side of the engine: it runs frames as Unity's player loop does, until
    /// Application.Quit, a condition or a time limit. Quit ends the loop, not the process.
    /// </summary>
    public static class PlayerLoop
    {
        public static float frameSeconds = 1 / 60f;
        internal static int mainThread = -1;
        static readonly Stopwatch clock = Stopwatch.StartNew();

        /// <summary>Runs one frame: Start, Update, coroutines, OnGUI, then the end of the frame.</summary>
        public static void Frame()
        {
            mainThread = Thread.CurrentThread.ManagedThreadId;
            float now = (float)clock.Elapsed.TotalSeconds;
            Time.deltaTime = Time.frameCount == 0 ? frameSeconds : now - Time.time;
            Time.time = now;
            Time.frameCount++;
            Networking.UnityWebRequest.Tick();
            var behaviours = new List<MonoBehaviour>();
            foreach (var go in GameObject.all.ToArray())
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour mb)
                        behaviours.Add(mb);
            foreach (var mb in behaviours)
                if (!mb.started && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    mb.Send("Start");
                }
            // No FixedUpdate or LateUpdate is sent, and OnGUI goes once per frame, whereas Unity
            // may call it several times a frame, once per GUI event.
            foreach (var mb in behaviours)
                if (mb.started && mb.isActiveAndEnabled)
                    mb.Send("Update");
            Coroutine.Tick();
            foreach (var mb in behaviours)
                if (mb.started && mb.isActiveAndEnabled)
                    mb.Send("OnGUI");
            Coroutine.Tick(true);
        }

        /// <summary>Runs frames until Application.Quit, until() holds or the time runs out; true unless the time ran out.</summary>
        public static bool Run(float seconds, Func<bool> until = null)
        {
            var sw = Stopwatch.StartNew();
            while (sw.Elapsed.TotalSeconds < seconds)
            {
                var frameStart = sw.Elapsed.TotalSeconds;
                Frame();
                if (Application.quitRequested || (until != null && until()))
                    return true;
                var rest = frameSeconds - (sw.Elapsed.TotalSeconds - frameStart);
                if (rest > 0)
                    Thread.Sleep(TimeSpan.FromSeconds(rest));
            }
            return false;
        }

        /// <summary>Unloads the scene and clears what the stand-in recorded, so a host can start again.</summary>
        public static void Reset()
        {
            foreach (var go in GameObject.all.ToArray())
                if (go.transform.parent == null)
                    go.DestroyNow();
            GameObject.all.Clear();
            Coroutine.running.Clear();
            Application.quitRequested = false;
            Application.openedURLs.Clear();
            AndroidJavaObject.calls.Clear();
            GUI.labels.Clear();
            mainThread = Thread.CurrentThread.ManagedThreadId;
        }
    }
}
