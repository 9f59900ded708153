// Stand-in for the Unity engine (not Unity's code): the world, the frame loop, cloning and
// destruction. The host side (Step, MakePrefab, Reset, Errors) is for the example and the tests,
// which play Unity's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal sealed class Invocation
        {
            internal readonly MonoBehaviour owner;
            internal readonly string method;
            internal readonly float at;
            internal readonly int frameAsked = frame;
            internal Invocation(MonoBehaviour owner, string method, float at) { this.owner = owner; this.method = method; this.at = at; }
        }

        internal static readonly List<GameObject> world = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly List<Exception> errors = new List<Exception>();
        static bool building;
        internal static int frame;

        /// <summary>Exceptions that scripts threw inside engine calls; Unity logs them and goes on.</summary>
        public static IReadOnlyList<Exception> Errors { get { return errors; } }

        /// <summary>The scene's objects, for the host to look at.</summary>
        public static List<GameObject> Objects { get { return new List<GameObject>(world); } }

        internal static void Fail(Exception e)
        {
            errors.Add(e);
            Debug.LogError(e.GetType().Name + ": " + e.Message);
        }

        /// <summary>Takes the object and its children out of the scene: never updated or found, kept across loads.</summary>
        public static void MakePrefab(GameObject go)
        {
            go.prefab = true;
            world.Remove(go);
            foreach (Transform child in go.transform.children) MakePrefab(child.gameObject);
        }

        /// <summary>Runs one frame: scene loading, Start, FixedUpdate, Update, coroutines, Invokes, LateUpdate, destroys.</summary>
        public static void Step(float deltaTime = 0.02f)
        {
            frame++;
            Time.realtimeSinceStartup += deltaTime;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            SceneManager.Advance();
            foreach (Behaviour b in Live())
                if (!b.started)
                {
                    b.started = true;
                    b.Call("Start");
                }
            float frameDelta = Time.deltaTime;
            Time.deltaTime = Time.fixedDeltaTime;
            // FixedUpdate runs exactly once per Step, with deltaTime set to fixedDeltaTime while
            // it runs; Unity runs it zero, one or more times a frame, as many times as the time
            // since the last run calls for.
            Run("FixedUpdate");
            Time.deltaTime = frameDelta;
            Run("Update");
            foreach (Coroutine c in coroutines.ToArray())
                if (c.Due) c.Step();
            coroutines.RemoveAll(c => c.done || !c.owner);
            foreach (Invocation i in invokes.ToArray())
                if (i.at <= Time.time && i.frameAsked < frame && invokes.Remove(i) && i.owner)
                    i.owner.Call(i.method);
            Run("LateUpdate");
            foreach (KeyValuePair<Object, float> d in destroys.ToArray())
                if (d.Value <= Time.time && destroys.Remove(d)) DestroyNow(d.Key);
        }

        /// <summary>Destroys every object and clears time, input, prefs, scenes and errors.</summary>
        public static void Reset()
        {
            foreach (GameObject go in world.ToArray()) DestroyNow(go);
            world.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            errors.Clear();
            frame = 0;
            Time.Reset();
            Input.Reset();
            PlayerPrefs.DeleteAll();
            SceneManager.Reset();
        }

        static IEnumerable<Behaviour> Live()
        {
            foreach (GameObject go in world.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is Behaviour b && b.live) yield return b;
        }

        static void Run(string message)
        {
            foreach (Behaviour b in Live())
                if (b.started) b.Call(message);
        }

        internal static void Sync(GameObject go)
        {
            if (building || go.prefab || go.destroyed) return;
            bool active = go.activeInHierarchy;
            foreach (Component c in go.components.ToArray())
                if (c is Behaviour b) b.Sync(active);
            foreach (Transform child in go.transform.children.ToArray()) Sync(child.gameObject);
        }

        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine c in coroutines)
                if (c.owner == owner && (routine == null || c.routine == routine)) c.done = true;
        }

        internal static T Find<T>() where T : Object
        {
            foreach (GameObject go in world.ToArray())
                if (go.activeInHierarchy)
                {
                    T found = go.GetComponent<T>();
                    if (found != null) return found;
                }
            return null;
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj) destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            // Destroyed scripts only get the destroyed flag here, and no OnDisable or OnDestroy is
            // called; Unity calls OnDisable on active, enabled scripts and OnDestroy on awoken
            // ones.
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                c.gameObject.components.Remove(c);
                obj.destroyed = true;
                return;
            }
            foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
            world.Remove(go);
        }

        // Scene switch: every scene object not kept by DontDestroyOnLoad goes.
        internal static void Unload()
        {
            foreach (GameObject go in world.ToArray())
                if (go.transform.parent == null && !go.kept) DestroyNow(go);
        }

        // Instantiate: clones the hierarchy with its components; references into the original
        // hierarchy point at the clone's counterparts.
        internal static T Clone<T>(T original, Vector3? position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            building = true;
            GameObject copy;
            try
            {
                copy = CloneTree(source, null, map);
                foreach (object c in map.Values.ToArray())
                    if (c is Component && !(c is Transform)) RemapFields(c, map);
            }
            finally
            {
                building = false;
            }
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation;
            }
            Sync(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            // The clone keeps the source's name; Unity's Instantiate adds (Clone) to the name of
            // the copied root.
            GameObject copy = new GameObject(source.name) { tag = source.tag, activeSelfValue = source.activeSelfValue };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            if (parent != null) copy.transform.SetParent(parent, false);
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                // MemberwiseClone copies every field, private and non-serialized ones included,
                // and only ResetState clears the lifecycle flags; Unity's Instantiate copies only
                // serialized fields, so other fields start from their initial values in the clone.
                Component k = (Component)c.ShallowCopy();
                k.ResetState();
                copy.Attach(k);
                map[c] = k;
            }
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static void RemapFields(object target, Dictionary<object, object> map)
        {
            for (Type t = target.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.FieldType.IsValueType && !f.IsInitOnly) f.SetValue(target, Remap(f.GetValue(target), map));
        }

        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value is Delegate) return value;
            if (value is Object) return map.TryGetValue(value, out object mapped) ? mapped : value;
            Type type = value.GetType();
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (type.IsGenericType && value is IList)
            {
                IList list = (IList)Activator.CreateInstance(type, value);
                for (int i = 0; i < list.Count; i++) list[i] = Remap(list[i], map);
                return list;
            }
            if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false))
            {
                object copy = memberwiseClone.Invoke(value, null);
                RemapFields(copy, map);
                return copy;
            }
            return value;
        }
    }
}
