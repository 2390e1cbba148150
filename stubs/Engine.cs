// Stand-in for the Unity engine's player: the frame loop, messages, coroutines, Instantiate and
// Destroy, and what the host (the example, the tests) does in Unity's place: run frames, click an
// object, press a GUI button, send a message to every behaviour, keep preferences in a file, reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public string name;
            public float until;
        }

        /// <summary>Every live GameObject, in the order they were made.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly HashSet<string> pressed = new HashSet<string>();
        private static readonly List<Object> marked = new List<Object>();
        private static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

        public static void Reset()
        {
            objects.Clear();
            routines.Clear();
            pressed.Clear();
            marked.Clear();
            Time.time = 0;
            Screen.width = 480;
            Screen.height = 800;
            PlayerPrefs.Load(null);
        }

        public static void UsePrefsFile(string path) { PlayerPrefs.Load(path); }

        /// <summary>One frame: 1/60 s, Start, Update, coroutines, LateUpdate, OnGUI, then what Destroy marked goes.</summary>
        public static void Frame()
        {
            // Time advances a fixed 1/60 s per frame whatever the wall clock, unlike Unity, where
            // Time.time follows real elapsed time.
            Time.time += 1f / 60f;
            foreach (MonoBehaviour b in Behaviours(false)) { b.started = true; Call(b, "Start"); }
            foreach (MonoBehaviour b in Behaviours(true)) Call(b, "Update");
            foreach (Routine r in routines.ToList())
            {
                if (!routines.Contains(r) || Time.time < r.until) continue;
                if (!Running(r.owner)) routines.Remove(r);
                else Step(r);
            }
            foreach (MonoBehaviour b in Behaviours(true)) Call(b, "LateUpdate");
            foreach (MonoBehaviour b in Behaviours(true)) Call(b, "OnGUI");
            pressed.Clear();
            foreach (Object o in marked.ToList()) Remove(o);
            marked.Clear();
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60); i++) Frame();
        }

        /// <summary>OnMouseDown then OnMouseUp, only on an active object with an enabled Collider2D.</summary>
        public static bool Click(GameObject target)
        {
            // Any active object with an enabled Collider2D receives the click with no pointer
            // position, unlike Unity, which sends OnMouseDown only to the collider under the
            // pointer.
            if (target == null || !target.activeInHierarchy || target.collider2D == null || !target.collider2D.enabled) return false;
            Send(target, "OnMouseDown", null, false);
            Send(target, "OnMouseUp", null, false);
            return true;
        }

        public static void Press(string label) { pressed.Add(label); }

        public static void Broadcast(string methodName, object value)
        {
            foreach (GameObject o in objects.ToList()) Send(o, methodName, value, false);
        }

        public static IEnumerable<T> Live<T>()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>();
        }

        private static bool Running(MonoBehaviour b)
        {
            return b.enabled && !b.destroyed && !marked.Contains(b.gameObject) && b.gameObject.activeInHierarchy;
        }

        private static List<MonoBehaviour> Behaviours(bool started)
        {
            return Live<MonoBehaviour>().Where(b => b.started == started && Running(b)).ToList();
        }

        /// <summary>Finds a method by name on the most-derived class first, private ones too.</summary>
        private static MethodInfo Find(Type type, string name, bool withValue)
        {
            MethodInfo found;
            if (methods.TryGetValue((type, name, withValue), out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                MethodInfo[] all = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
                found = all.FirstOrDefault(m => m.GetParameters().Length == (withValue ? 1 : 0)) ?? all.FirstOrDefault();
            }
            return methods[(type, name, withValue)] = found;
        }

        internal static object Call(Component c, string name, object value = null)
        {
            MethodInfo m = Find(c.GetType(), name, value != null);
            if (m == null) return null;
            try
            {
                return m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        internal static void Send(GameObject target, string name, object value, bool report)
        {
            bool found = false;
            foreach (Component c in target.components.ToList())
            {
                if (c is MonoBehaviour && Find(c.GetType(), name, value != null) != null)
                {
                    found = true;
                    Call(c, name, value);
                }
            }
            if (!found && report) Debug.Log("SendMessage " + name + " has no receiver!");
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps, string name)
        {
            Routine r = new Routine { owner = owner, steps = steps, name = name };
            routines.Add(r);
            Step(r);
        }

        private static void Step(Routine r)
        {
            if (!r.steps.MoveNext()) { routines.Remove(r); return; }
            WaitForSeconds wait = r.steps.Current as WaitForSeconds;
            // Any yielded value other than WaitForSeconds resumes on the next frame, unlike Unity,
            // which waits for a yielded nested coroutine to finish.
            r.until = wait == null ? 0 : Time.time + wait.seconds;
        }

        internal static void Enable(GameObject o)
        {
            foreach (Component c in o.components.ToList()) if (c is MonoBehaviour) Call(c, "OnEnable");
            foreach (Transform child in o.transform) if (child.gameObject.activeSelf) Enable(child.gameObject);
        }

        internal static void Destroy(Object o)
        {
            if (o != null && !marked.Contains(o)) marked.Add(o);
        }

        private static void Remove(Object o)
        {
            Component c = o as Component;
            if (c != null)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            GameObject g = (GameObject)o;
            if (g.destroyed) return;
            foreach (Transform child in g.transform) Remove(child.gameObject);
            // Destroying a GameObject calls only OnDestroy on its behaviours, unlike Unity, which
            // calls OnDisable first on those that were enabled and active.
            foreach (Component each in g.components.ToList()) { if (each is MonoBehaviour) Call(each, "OnDestroy"); each.destroyed = true; }
            g.destroyed = true;
            if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
            objects.Remove(g);
        }

        /// <summary>
        /// Clones the whole hierarchy to the root, named NAME(Clone): each component made with its
        /// parameterless constructor, its public fields copied, references into the original
        /// hierarchy pointed at the clones. Given a component, returns the clone's.
        /// </summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
            {
                if (!(pair.Key is Component)) continue;
                foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    // Every public field that is not readonly is copied whatever its type, and
                    // private fields never are, unlike Unity's Instantiate, which copies
                    // serialized fields: these include private ones marked SerializeField and
                    // leave out types Unity cannot serialize.
                    if (!f.IsInitOnly) f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
                }
            }
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = position ?? source.transform.position;
            if (rotation != null) copy.transform.eulerAngles = rotation.Value.eulerAngles;
            if (copy.activeSelf) Enable(copy);
            return map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { activeSelf = source.activeSelf };
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component made = (Component)Activator.CreateInstance(c.GetType());
                copy.Attach(made);
                map[c] = made;
            }
            foreach (Transform child in source.transform)
            {
                Transform made = CopyTree(child.gameObject, map).transform;
                made.parentTransform = copy.transform;
                copy.transform.children.Add(made);
            }
            return copy;
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (o is not null && map.ContainsKey(o)) return map[o];
            if (value is Material) return new Material((Material)value);
            Array items = value as Array;
            if (items == null) return value;
            Array copy = (Array)items.Clone();
            for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(items.GetValue(i), map), i);
            return copy;
        }
    }
}
