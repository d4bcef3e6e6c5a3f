// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour and
// MonoBehaviour, with cloning, destruction, activation and messages done for real.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// Only one required type is held here. Unity's attribute also has constructors for two or
        /// three types, kept in further fields.
        /// </summary>
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) return Dead(a) && Dead(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }
        public override bool Equals(object o) { return o is Object u ? this == u : o == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static Object Instantiate(Object original)
        {
            GameObject source = original is Component c ? c.gameObject : original as GameObject;
            if (source == null) throw new ArgumentException("Instantiate takes a GameObject or a Component");
            GameObject clone = source.CloneTree();
            return original is Component oc ? clone.GetComponents<Component>()[source.components.IndexOf(oc)] : clone;
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (Dead(obj)) return;
            if (t > 0f) { Engine.Later(t, () => Destroy(obj)); return; }
            // Destruction happens at once here, so the object compares equal to null straight
            // after the call. Unity's Destroy with no delay acts at the end of the current frame,
            // and only DestroyImmediate acts at once.
            if (obj is GameObject go) go.DestroyTree();
            else if (obj is Transform tr) throw new InvalidOperationException("Can't destroy Transform component of " + tr.name);
            else if (obj is Component comp) comp.gameObject.RemoveComponent(comp);
            else obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            if (go != null) go.transform.root.gameObject.kept = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            return FindObjectsOfType(type).FirstOrDefault();
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in Engine.Objects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (type.IsInstanceOfType(c)) found.Add(c);
            Array result = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
            return (Object[])result;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool activeSelfValue = true;
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.Register(this);
            foreach (Type t in components) AddComponent(t);
        }

        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (value == activeSelfValue) return;
            activeSelfValue = value;
            // In this stub, activation only runs Awake where it is still needed, and deactivation
            // only stops coroutines. Unity also calls OnEnable and OnDisable on the behaviours
            // involved.
            if (value) AwakeTree();
            else foreach (Transform t in transform.SelfAndDescendants()) foreach (Component c in t.gameObject.components) (c as MonoBehaviour)?.StopAllCoroutines();
        }

        internal void AwakeTree()
        {
            if (!activeInHierarchy) return;
            foreach (Transform t in transform.SelfAndDescendants().ToList())
                if (t.gameObject.activeInHierarchy)
                    foreach (Component c in t.gameObject.components.ToList()) (c as Behaviour)?.DoAwake();
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (activeInHierarchy) (c as Behaviour)?.DoAwake();
            return c;
        }

        internal void RemoveComponent(Component c)
        {
            // OnDestroy is called here with no OnDisable before it. Unity calls OnDisable first on
            // a behaviour that is enabled and active.
            if (c is Behaviour b && b.awoken) Engine.Call(b, "OnDestroy");
            (c as MonoBehaviour)?.StopAllCoroutines();
            (c as MonoBehaviour)?.CancelInvoke();
            components.Remove(c);
            c.destroyed = true;
        }

        internal void DestroyTree()
        {
            foreach (Transform t in transform.SelfAndDescendants().ToList())
            {
                foreach (Component c in t.gameObject.components.ToList()) t.gameObject.RemoveComponent(c);
                t.gameObject.destroyed = true;
                Engine.Unregister(t.gameObject);
            }
            transform.SetParentRaw(null);
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>() where T : Component { return GetComponentsInChildren<T>().FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return transform.SelfAndDescendants().Where(t => t.gameObject.activeInHierarchy)
                .SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
        }

        public static GameObject Find(string name)
        {
            // The name is matched as a whole here. Unity's GameObject.Find also accepts a path
            // with slashes through the hierarchy.
            return Engine.Objects().FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        /// <summary>
        /// Calls the named method on every behaviour of this object: with the value where it takes one
        /// parameter, without it where it takes none. A method that returns IEnumerator runs as a coroutine.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            if (activeInHierarchy)
                foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
                {
                    MethodInfo m = Engine.FindMethod(b.GetType(), methodName, value);
                    if (m == null || b.destroyed) continue;
                    received = true;
                    object[] args = m.GetParameters().Length == 1 ? new[] { value } : null;
                    b.RunMethod(m, args, null);
                }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>Clones this object and its children, placed at the root where this object stands in the world.</summary>
        internal GameObject CloneTree()
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = CloneShallow(map);
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
                if (pair.Key is Component src) Engine.CopyFields(src, (Component)pair.Value, map);
            root.transform.localPosition = transform.position;
            root.transform.localRotation = transform.rotation;
            root.AwakeTree();
            return root;
        }

        GameObject CloneShallow(Dictionary<Object, Object> map)
        {
            GameObject clone = new GameObject(map.Count == 0 ? name + "(Clone)" : name);
            clone.activeSelfValue = false;
            map[this] = clone;
            map[transform] = clone.transform;
            clone.transform.localPosition = transform.localPosition;
            clone.transform.localRotation = transform.localRotation;
            clone.transform.localScale = transform.localScale;
            foreach (Component c in components)
                if (!(c is Transform))
                {
                    Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    clone.Attach(copy);
                    map[c] = copy;
                }
            foreach (Transform child in transform)
                child.gameObject.CloneShallow(map).transform.SetParentRaw(clone.transform);
            clone.activeSelfValue = activeSelfValue;
            return clone;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T[] GetComponents<T>() where T : Component { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject.SendMessage(methodName, value, options); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field here, so setting it calls no OnEnable or OnDisable, as Unity's
        /// enabled property does.
        /// </summary>
        public bool enabled = true;
        internal bool awoken, started;

        internal void DoAwake()
        {
            if (awoken) return;
            awoken = true;
            Engine.Call(this, "Awake");
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Engine.Routine> routines = new List<Engine.Routine>();
        internal readonly List<Engine.Routine> invokes = new List<Engine.Routine>();

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.Run(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName, value);
            if (m == null) throw new MissingMethodException(GetType().Name, methodName);
            return RunMethod(m, m.GetParameters().Length == 1 ? new[] { value } : null, methodName);
        }

        internal Coroutine RunMethod(MethodInfo m, object[] args, string routineName)
        {
            object result = m.Invoke(this, args);
            return result is IEnumerator e ? Engine.Run(this, e, routineName) : null;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Engine.Routine r in routines) if (r.name == methodName) r.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Engine.Routine r in routines) r.done = true;
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new Engine.Routine { name = methodName, due = Engine.time + time, rate = repeatRate });
        }

        public void CancelInvoke() { invokes.Clear(); }
    }

    public sealed class Coroutine { }
}
