// Stand-in for the Unity engine (not Unity's code): objects, components and the script lifecycle,
// plain enough to run the game's scripts on a machine without Unity. See EngineHost for the loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // A destroyed object compares equal to null, as in Unity.
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && !this; }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name; }

        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }
        internal virtual void ResetState() { destroyed = false; }

        public static T Instantiate<T>(T original) where T : Object { return EngineHost.Clone(original, null, Quaternion.identity); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return EngineHost.Clone(original, position, rotation);
        }
        public static void Destroy(Object obj, float t = 0f) { EngineHost.Destroy(obj, t); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.kept = true;
        }
        public static T FindObjectOfType<T>() where T : Object { return EngineHost.Find<T>(); }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true, prefab, kept;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            EngineHost.world.Add(this);
        }

        internal void Attach(Component c) { c.gameObject = this; components.Add(c); }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            activeSelfValue = value;
            EngineHost.Sync(this);
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T));
            Attach(c);
            EngineHost.Sync(this);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t && !c.destroyed) return t;
            return default(T);
        }

        public T GetComponentInParent<T>()
        {
            // Inactive objects are searched too; Unity's GetComponentInParent without
            // includeInactive passes over components on inactive objects.
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        // Calls the method on every script of this object, private ones too; an error without one.
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            // Messages reach scripts even when the object is inactive; Unity sends no messages to
            // inactive objects.
            foreach (Component c in components.ToArray())
                if (c is Behaviour b && !c.destroyed) received |= b.Call(methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        /// <summary>
        /// Any string is accepted as a tag, so an undefined tag just finds nothing; Unity throws
        /// for a tag that is not defined, and its tag setter does too.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return EngineHost.world.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            gameObject.SendMessage(methodName, value, options);
        }
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;
        internal bool awoken, live, started;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public bool enabled
        {
            get { return enabledValue; }
            set { enabledValue = value; if (gameObject != null) Sync(gameObject.activeInHierarchy); }
        }

        internal override void ResetState() { base.ResetState(); awoken = live = started = false; }

        // Awake once the object is active in the hierarchy, then OnEnable / OnDisable as it goes
        // live or not; deactivation stops the script's coroutines.
        internal void Sync(bool active)
        {
            if (destroyed || gameObject.prefab) return;
            if (active && !awoken)
            {
                awoken = true;
                Call("Awake");
            }
            bool shouldLive = active && enabledValue && awoken && !destroyed;
            if (shouldLive && !live)
            {
                live = true;
                Call("OnEnable");
            }
            else if (!shouldLive && live)
            {
                live = false;
                Call("OnDisable");
            }
            if (!active && this is MonoBehaviour mb) EngineHost.StopCoroutines(mb, null);
        }

        // Calls a script method by name, private ones too; a parameterless one is called without
        // the value. An exception is logged and kept for the host, as Unity logs it and goes on.
        internal bool Call(string method, object value = null)
        {
            MethodInfo m = Find(GetType(), method);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { value };
            try
            {
                object result = m.Invoke(this, args);
                if (result is IEnumerator routine && this is MonoBehaviour mb) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                EngineHost.Fail(e.InnerException);
            }
            return true;
        }

        static MethodInfo Find(Type type, string name)
        {
            MethodInfo found;
            if (methods.TryGetValue((type, name), out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
            methods[(type, name)] = found;
            return found;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) { Debug.Log(message); }

        public void Invoke(string methodName, float time) { EngineHost.invokes.Add(new EngineHost.Invocation(this, methodName, Time.time + time)); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // The coroutine starts even on an inactive object; Unity refuses to start a coroutine
            // on an inactive object and logs an error.
            Coroutine c = new Coroutine(this, routine);
            EngineHost.coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(IEnumerator routine) { EngineHost.StopCoroutines(this, routine); }
        public void StopAllCoroutines() { EngineHost.StopCoroutines(this, null); }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done;
        int readyFrame;
        float resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

        internal bool Due { get { return !done && owner && EngineHost.frame >= readyFrame && Time.time >= resumeAt; } }

        // Runs to the next yield: null waits a frame, WaitForSeconds waits scaled time.
        internal void Step()
        {
            try
            {
                if (!routine.MoveNext()) { done = true; return; }
            }
            catch (Exception e)
            {
                done = true;
                EngineHost.Fail(e);
                return;
            }
            readyFrame = EngineHost.frame + 1;
            // Only WaitForSeconds gets special handling: any other yielded value, such as a
            // Coroutine, waits one frame, whereas Unity waits for a yielded Coroutine to finish.
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            resumeAt = wait != null ? Time.time + wait.seconds : 0f;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.rotation * localPosition + parentTransform.position; }
            set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }
        public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
            if (newParent != null && newParent.gameObject.prefab) EngineHost.MakePrefab(gameObject);
            EngineHost.Sync(gameObject);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public void LookAt(Transform target)
        {
            rotation = Quaternion.LookRotation(target.position - position);
        }
    }
}
