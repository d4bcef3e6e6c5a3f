// Stand-in for the Unity engine's player loop: the host calls Engine.Frame to run one frame
// (Start, FixedUpdate steps, triggers, Update, invokes, coroutines, LateUpdate, OnGUI, level loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Engine
    {
        /// <summary>
        /// The fixed step is a constant here, so every FixedUpdate sees a deltaTime of 0.02. In
        /// Unity the same default can be changed through Time.fixedDeltaTime.
        /// </summary>
        public const float FixedStep = 0.02f;
        const double Epsilon = 1e-5;

        internal class Routine
        {
            public string name;
            public IEnumerator body;
            public bool done;
            public double due;
            public float rate;
            public int frame;
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<KeyValuePair<double, Action>> later = new List<KeyValuePair<double, Action>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static double time;
        static double fixedTime;
        static int frame;
        internal static string pendingLevel;

        internal static void Register(GameObject go) { objects.Add(go); }
        internal static void Unregister(GameObject go) { objects.Remove(go); }
        internal static List<GameObject> Objects() { return objects.ToList(); }
        internal static void Later(float seconds, Action action) { later.Add(new KeyValuePair<double, Action>(time + seconds, action)); }

        /// <summary>Empties the world: every object, the saved prefs, time, input and the log.</summary>
        public static void Reset()
        {
            foreach (GameObject go in Objects()) if (!go.destroyed) go.DestroyTree();
            objects.Clear();
            later.Clear();
            time = fixedTime = 0;
            frame = 0;
            pendingLevel = null;
            Time.timeScale = 1;
            Time.deltaTime = Time.unscaledDeltaTime = 0;
            Application.loadedLevelName = "";
            PlayerPrefs.DeleteAll();
            Input.Clear();
            Physics.Clear();
            Debug.lines.Clear();
        }

        /// <summary>Runs one frame that lasts the given seconds of real time.</summary>
        public static void Frame(float seconds)
        {
            frame++;
            Input.BeginFrame();
            Time.unscaledDeltaTime = seconds;
            float dt = Time.deltaTime = seconds * Time.timeScale;
            time += dt;
            StartPending();
            while (fixedTime + FixedStep <= time + Epsilon)
            {
                fixedTime += FixedStep;
                Time.deltaTime = FixedStep;
                Each("FixedUpdate");
                Physics.Step(FixedStep);
            }
            Time.deltaTime = dt;
            Physics.Triggers();
            StartPending();
            Each("Update");
            foreach (MonoBehaviour b in Behaviours<MonoBehaviour>()) RunInvokes(b);
            foreach (MonoBehaviour b in Behaviours<MonoBehaviour>()) RunRoutines(b);
            Each("LateUpdate");
            Each("OnGUI", GUILayout.Begin);
            foreach (KeyValuePair<double, Action> entry in later.Where(e => e.Key <= time + Epsilon).ToList())
            {
                later.Remove(entry);
                entry.Value();
            }
            if (pendingLevel != null) LoadPending();
            Input.EndFrame();
        }

        static void LoadPending()
        {
            foreach (GameObject go in Objects())
                if (!go.destroyed && go.transform.parent == null && !go.kept) go.DestroyTree();
            Application.loadedLevelName = pendingLevel;
            pendingLevel = null;
        }

        static List<T> Behaviours<T>() where T : Behaviour
        {
            return Objects().Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToList();
        }

        static void StartPending()
        {
            foreach (Behaviour b in Behaviours<Behaviour>())
                if (b.enabled && !b.started && !b.destroyed && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Call(b, "Start");
                }
        }

        /// <summary>Calls the method on each running behaviour, after the given preparation for each.</summary>
        static void Each(string method, Action before = null)
        {
            foreach (Behaviour b in Behaviours<Behaviour>())
                if (b.enabled && b.started && !b.destroyed && b.gameObject.activeInHierarchy)
                {
                    before?.Invoke();
                    Call(b, method);
                }
        }

        internal static void Call(Behaviour b, string method)
        {
            MethodInfo m = FindMethod(b.GetType(), method, null);
            if (m == null || m.GetParameters().Length > 0) return;
            if (b is MonoBehaviour mb) Guard(() => mb.RunMethod(m, null, null));
            else Guard(() => m.Invoke(b, null));
        }

        /// <summary>Like the engine, an exception in a script is logged and the frame goes on.</summary>
        static void Guard(Action action)
        {
            try { action(); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        /// <summary>
        /// The named method of the type or its base classes, public or not: one that takes the value's type
        /// where a value is given, else one that takes nothing.
        /// </summary>
        internal static MethodInfo FindMethod(Type type, string name, object value)
        {
            string key = type.FullName + ":" + name + ":" + value?.GetType().FullName;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            List<MethodInfo> all = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                all.AddRange(t.GetMethods(flags).Where(m => m.Name == name));
            Func<MethodInfo, bool> takesValue = m => m.GetParameters().Length == 1 &&
                (value == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(value));
            found = value != null
                ? all.FirstOrDefault(takesValue) ?? all.FirstOrDefault(m => m.GetParameters().Length == 0)
                : all.FirstOrDefault(m => m.GetParameters().Length == 0) ?? all.FirstOrDefault(takesValue);
            methods[key] = found;
            return found;
        }

        internal static Coroutine Run(MonoBehaviour owner, IEnumerator body, string name)
        {
            Routine r = new Routine { name = name, body = body };
            owner.routines.Add(r);
            Advance(r);
            return new Coroutine();
        }

        static void Advance(Routine r)
        {
            bool more = false;
            Guard(() => more = r.body.MoveNext());
            if (!more) { r.done = true; return; }
            r.frame = frame;
            // Only WaitForSeconds delays a routine in this stub. Any other yielded value, a
            // Coroutine included, sets due to 0, so the routine resumes on the next frame. Unity
            // instead waits for a yielded Coroutine to finish.
            r.due = r.body.Current is WaitForSeconds w ? time + w.seconds : 0;
        }

        static void RunRoutines(MonoBehaviour b)
        {
            foreach (Routine r in b.routines.ToList())
                if (!r.done && r.frame < frame && time + Epsilon >= r.due && !b.destroyed) Advance(r);
            b.routines.RemoveAll(r => r.done);
        }

        static void RunInvokes(MonoBehaviour b)
        {
            foreach (Routine r in b.invokes.ToList())
            {
                if (time + Epsilon < r.due || !b.invokes.Contains(r)) continue;
                if (r.rate > 0) r.due += r.rate;
                else b.invokes.Remove(r);
                MethodInfo m = FindMethod(b.GetType(), r.name, null);
                if (m != null) Guard(() => m.Invoke(b, null));
            }
        }

        /// <summary>
        /// Copies a component's fields onto its clone, as the engine serializes them: every field of an
        /// engine type, the public and [SerializeField] fields of a script. References into the cloned
        /// hierarchy point at their clones.
        /// </summary>
        internal static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            if (src is Transform) return;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = src.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(flags))
                {
                    bool engine = t.Assembly == typeof(Object).Assembly;
                    if (f.IsInitOnly || !(engine || f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
            if (src is Behaviour sb) ((Behaviour)dst).enabled = sb.enabled;
        }

        /// <summary>
        /// Only UnityEngine.Object references are remapped, and arrays are copied element by
        /// element. Any other reference, such as a List or a serializable class instance, stays
        /// shared between original and clone. Unity's Instantiate serializes such fields into
        /// separate copies.
        /// </summary>
        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object clone) ? clone : o;
            if (value is Array a)
            {
                Array copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            return value;
        }
    }
}
