// Stand-in for the Unity engine: scene objects, components and their copies. Not Unity's code; it
// holds only what the scripts in src/ call and what the host (examples/Play) needs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int count;
        internal readonly int serial = ++count;
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get => objectName; set => objectName = value; }

        // Unity's rule: a destroyed object compares equal to null and converts to false.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public override bool Equals(object other) => other is Object o ? this == o : other is null && destroyed;
        public override int GetHashCode() => serial;
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => (T)Copy(original, null, Quaternion.identity);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => (T)Copy(original, position, rotation);
        public static void Destroy(Object obj, float t = 0f) => Host.Destroy(obj, t);

        // Host: the live components of a type in the scene.
        public static T[] FindObjectsOfType<T>() where T : Component
            => Host.objects.FindAll(g => g.live).ConvertAll(g => g.GetComponent<T>()).FindAll(c => c != null).ToArray();

        /// <summary>
        /// Unity applies DontDestroyOnLoad only to root objects; this stub sets the kept flag on
        /// whatever GameObject it reaches, child or root.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            if (target == null) throw new ArgumentNullException(nameof(target));
            (target as GameObject ?? ((Component)target).gameObject).kept = true;
        }

        // Copies the object's whole GameObject with its children and components, names the copy
        // "name(Clone)", points references inside the copied hierarchy at the copies, then wakes it.
        static Object Copy(Object original, Vector3? position, Quaternion rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var source = original as GameObject ?? ((Component)original).gameObject;
            var copies = new Dictionary<Object, Object>();
            var root = CopyTree(source, null, copies);
            root.name = source.name + "(Clone)";
            foreach (var pair in copies)
                if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, copies);
            root.transform.localPosition = position ?? source.transform.position;
            if (position.HasValue) root.transform.rotation = rotation;
            foreach (var copy in copies.Values)
                if (copy is Component c) Host.Wake(c);
            return copies[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(source.name, null, false) { tag = source.tag, activeSelf = source.activeSelf };
            copies[source] = copy;
            foreach (var c in source.components)
                copies[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            if (parent != null) copy.transform.Adopt(parent);
            foreach (var child in source.transform.children.ToArray())
                CopyTree(child.gameObject, copy.transform, copies);
            return copy;
        }

        // The engine's own components copy every field; the game's scripts copy their public
        // fields, as Unity copies serialized fields only.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> copies)
        {
            // Unity also copies a script's private fields marked SerializeField, and this stub
            // does not. Unity does not serialize dictionaries, but this stub copies them with the
            // rest.
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var type = from.GetType(); type != typeof(Component); type = type.BaseType)
                foreach (var field in type.GetFields(flags))
                    if (!field.IsDefined(typeof(NonSerializedAttribute)) && (field.IsPublic || type.Assembly == typeof(Object).Assembly))
                        field.SetValue(to, CopyValue(field.GetValue(from), copies));
        }

        static object CopyValue(object value, Dictionary<Object, Object> copies)
        {
            switch (value)
            {
                case Object o: return copies.TryGetValue(o, out var copy) ? copy : o;
                case Array array:
                    var newArray = (Array)array.Clone();
                    for (int i = 0; i < array.Length; i++) newArray.SetValue(CopyValue(array.GetValue(i), copies), i);
                    return newArray;
                case IList list:
                    var newList = (IList)Activator.CreateInstance(list.GetType());
                    foreach (var item in list) newList.Add(CopyValue(item, copies));
                    return newList;
                case IDictionary dictionary:
                    var newDictionary = (IDictionary)Activator.CreateInstance(dictionary.GetType());
                    foreach (DictionaryEntry e in dictionary) newDictionary[e.Key] = CopyValue(e.Value, copies);
                    return newDictionary;
                default: return value;
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, asset;
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; private set; }
        public GameObject gameObject => this;

        // Host: builds an object for the next frame's Awake; a RectTransform in types replaces the Transform.
        public GameObject(string name, params Type[] components) : this(name, Array.Find(components, t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform), true)
        {
            foreach (var type in components)
                if (!typeof(Transform).IsAssignableFrom(type)) AddComponent(type);
        }

        internal GameObject(string name, Type transformType, bool queued)
        {
            this.name = name;
            Host.objects.Add(this);
            if (transformType != null) Attach((Component)Activator.CreateInstance(transformType, true), queued);
        }

        internal Component Attach(Component c, bool queued = false)
        {
            c.owner = this;
            components.Add(c);
            if (c is Transform t) transform = t;
            Host.Added(c, queued);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        /// <summary>
        /// Unity runs the new component's Awake inside AddComponent; this stub only queues it.
        /// </summary>
        public Component AddComponent(Type type) => Attach((Component)Activator.CreateInstance(type, true), true);

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T found && !c.destroyed) return found;
            return default;
        }

        /// <summary>
        /// Unity raises OnEnable and OnDisable on the object's scripts when this changes; this stub
        /// only stores the flag.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        // Host: a prefab is an asset, out of the scene: not found, not woken, not updated.
        public GameObject AsPrefab() { asset = true; return this; }

        internal bool inScene => !destroyed && !asset && (transform.parentTransform == null || transform.parentTransform.gameObject.inScene);
        internal bool activeInHierarchy => activeSelf && (transform.parentTransform == null || transform.parentTransform.gameObject.activeInHierarchy);
        internal bool live => inScene && activeInHierarchy;

        public static GameObject Find(string name) => Host.objects.Find(g => g.name == name && g.live);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.objects.FindAll(g => g.tag == tag && g.live).ToArray();
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;
        [NonSerialized] internal bool awake, started;
        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public string tag { get => owner.tag; set => owner.tag = value; }
        public override string name { get => owner.name; set => owner.name = value; }
        public T GetComponent<T>() => owner.GetComponent<T>();
        internal virtual void OnWake() { }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so setting it calls neither OnEnable nor OnDisable, unlike
        /// Unity's enabled property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(string methodName) => Host.StartCoroutine(this, methodName);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Host.Invoke(this, methodName, time, repeatRate);
        public static void print(object message) => Debug.Log(message);

        internal override void OnWake()
        {
            Host.Call(this, "Awake");
            if (enabled) Host.Call(this, "OnEnable");
        }
    }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        // A child's position is its parent's position plus its localPosition.
        public Vector3 position
        {
            // Unlike Unity, the parent's rotation and localScale play no part here, and rotation
            // is stored as given rather than combined with the parent's.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            var world = position;
            Adopt(parent);
            if (worldPositionStays) position = world;
        }

        internal void Adopt(Transform parent, bool first = false)
        {
            parentTransform?.children.Remove(this);
            parentTransform = parent;
            parent?.children.Insert(first ? 0 : parent.children.Count, this);
        }

        public void SetAsFirstSibling() => Adopt(parentTransform, true);
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }

    public class RectTransform : Transform { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
