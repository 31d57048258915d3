// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, RectTransform): what the game's scripts call, and what the host needs to
// build a scene. A destroyed object compares equal to null and tests false, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Copies the object with its children and components, and wakes the copy when it is active.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = original.Copy(map, null);
            copy.transform.position = position; copy.transform.rotation = rotation;
            foreach (Component c in map.Values.OfType<Component>()) c.Remap(map);
            if (copy.activeInHierarchy) Loop.Activate(copy);
            return copy;
        }

        public static void Destroy(Object obj, float t) { Loop.After(t, null, () => (obj as GameObject)?.Remove()); }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        /// <summary>Components of type T on the active objects, in the order the objects were made.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Loop.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        internal Object MemberCopy() => (Object)MemberwiseClone();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public GameObject gameObject => this;
        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = Attach(new Transform());
            Loop.objects.Add(this);
        }

        T Attach<T>(T c) where T : Component { c.gameObject = this; components.Add(c); return c; }

        public bool CompareTag(string t) => tag == t;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Depth first over the object and its children, inactive ones included.</summary>
        public T GetComponentInChildren<T>()
        {
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in transform)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }

        /// <summary>Adds a component (and those it requires); on an active object it wakes at once.
        /// A Transform kind, such as RectTransform, takes the place of the object's transform.</summary>
        public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(r.type.IsInstanceOfType)) AddComponent(r.type);
            var c = (Component)Activator.CreateInstance(type);
            if (c is Transform t)
            {
                t.position = transform.position; t.rotation = transform.rotation; t.parent = transform.parent;
                foreach (Transform child in transform) child.parent = t;
                transform.parent = null; components.Remove(transform); components.Insert(0, t); t.gameObject = this;
                transform = t;
                return t;
            }
            Attach(c);
            if (activeInHierarchy) Loop.Wake(c);
            return c;
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy) Loop.Activate(this);
        }

        /// <summary>Calls the method on every script of the object that has it, as Unity's messages do.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) Loop.Call(b, methodName, value);
        }

        internal GameObject Copy(Dictionary<Object, Object> map, Transform parent)
        {
            var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            map[this] = copy;
            copy.components.Clear();
            foreach (Component c in components)
            {
                var cc = (Component)c.MemberCopy();
                cc.gameObject = copy; map[c] = cc; copy.components.Add(cc);
                if (cc is MonoBehaviour b) { b.awoken = false; b.started = false; }
            }
            copy.transform = (Transform)map[transform];
            copy.transform.children = new List<Transform>();
            copy.transform.parentField = parent;
            parent?.children.Add(copy.transform);
            foreach (Transform child in transform) child.gameObject.Copy(map, copy.transform);
            return copy;
        }

        internal void Remove()
        {
            if (destroyed) return;
            foreach (Transform child in transform) child.gameObject.Remove();
            destroyed = true;
            foreach (Component c in components) c.destroyed = true;
            transform.parent = null;
            Loop.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>After a copy, points the fields that named parts of the original at the copy's parts.</summary>
        internal void Remap(Dictionary<Object, Object> map)
        {
            for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    if (f.GetValue(this) is Object o && map.TryGetValue(o, out Object m)) f.SetValue(this, m);
                    else if (f.GetValue(this) is Object[] arr && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
                    {
                        var copy = (Object[])arr.Clone();
                        for (int i = 0; i < copy.Length; i++) if (copy[i] is Object e && map.TryGetValue(e, out Object me)) copy[i] = me;
                        f.SetValue(this, copy);
                    }
                }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Runs the routine at once up to its first yield, then from the loop.</summary>
        public void StartCoroutine(IEnumerator routine) { Loop.StartRoutine(this, routine); }

        public void StopCoroutine(IEnumerator routine) { Loop.StopRoutines(r => r.owner == this && r.routine == routine); }

        /// <summary>Stops the routines of this script made by the iterator method of that name.</summary>
        public void StopCoroutine(string methodName) { Loop.StopRoutines(r => r.owner == this && r.routine.GetType().Name.StartsWith("<" + methodName + ">")); }

        /// <summary>Calls the method by name after that many seconds of scaled time.</summary>
        public void Invoke(string methodName, float time) { Loop.After(time, this, () => Loop.Call(this, methodName)); }
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        internal Transform parentField;
        internal List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentField;
            set { parentField?.children.Remove(this); parentField = value; value?.children.Add(this); }
        }

        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin, anchorMax;
    }
}
