/*
 * Unity engine stand-in: objects, game objects, components and the messages Unity sends them.
 * Plain, only what the game and the start call; Engine.cs runs the frames and scenes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    /// <summary>
    /// The header text is dropped; Unity's HeaderAttribute keeps it in a public header field.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }

    public class Object
    {
        private string _name;

        /// <summary>A component goes by its game object's name.</summary>
        public string name
        {
            get { return this is Component c && c.gameObject != null ? c.gameObject.name : _name; }
            set { if (this is Component c && c.gameObject != null) c.gameObject.name = value; else _name = value; }
        }

        [NonSerialized] internal bool destroyed;
        [NonSerialized] private int _id = ++_lastId;
        private static int _lastId;

        public int GetInstanceID() { return _id; }

        public override string ToString() { return name; }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && !this; }

        public override int GetHashCode() { return _id; }

        #region Instantiate

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject or a Component works: any other Object fails the cast and throws,
            // while Unity's Instantiate clones any Object.
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = Copier.CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            Engine.Wake(copy);
            return (T)map[original];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            Transform t = copy is GameObject g ? g.transform : ((Component)(Object)copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        #endregion

        #region Destroy and find

        public static void Destroy(Object obj) { if (obj) Engine.DestroyQueue.Add(obj); }

        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.Scene = Engine.KeptScene;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            // Only components are searched, so asking for GameObject gives an empty array, whereas
            // Unity returns the active game objects.
            var found = Engine.LiveObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.Components).Where(type.IsInstanceOfType).ToArray();
            Array result = Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return (Object[])result;
        }

        public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }

        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        #endregion
    }

    public sealed class GameObject : Object
    {
        /// <summary>
        /// A plain field that takes any string; Unity's tag setter throws for a tag not defined in
        /// the project.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        [NonSerialized] internal readonly List<Component> Components = new List<Component>();
        [NonSerialized] internal int Scene;
        [NonSerialized] internal bool IsPrefabRoot;
        [NonSerialized] private Transform _transform;
        private bool _active = true;

        public GameObject(string name) : this(name, typeof(Transform)) { }

        /// <summary>With RectTransform among the components, it is the object's transform.</summary>
        public GameObject(string name, params Type[] components) : this(name, components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform))
        {
            foreach (Type type in components.Where(t => t != typeof(RectTransform))) AddComponent(type);
        }

        internal GameObject(string name, Type transformType)
        {
            this.name = name;
            Scene = Engine.CurrentScene;
            _transform = (Transform)Activator.CreateInstance(transformType, true);
            Attach(_transform);
            Engine.Objects.Add(this);
        }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _active; } }

        public bool activeInHierarchy
        {
            get { return _active && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
        }

        internal bool IsPrefab { get { return transform.root.gameObject.IsPrefabRoot; } }

        public void SetActive(bool value)
        {
            if (_active == value) return;
            _active = value;
            Engine.Refresh(transform);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            Components.Add(c);
        }

        /// <summary>UI parts need a RectTransform, as Unity swaps it in when one is added.</summary>
        internal void UseRectTransform()
        {
            if (_transform is RectTransform) return;
            var rect = new RectTransform();
            rect.CopyPlace(_transform);
            Components[Components.IndexOf(_transform)] = rect;
            rect.gameObject = this;
            _transform = rect;
        }

        public Component AddComponent(Type type)
        {
            if (typeof(EventSystems.UIBehaviour).IsAssignableFrom(type)) UseRectTransform();
            // RequireComponent attributes are not read, so required components are not added
            // alongside, as Unity adds them.
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Engine.Refresh(transform);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type) { return Components.FirstOrDefault(type.IsInstanceOfType); }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public T[] GetComponents<T>() { return Components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>()
        {
            return transform.Tree().Where(t => t.gameObject.activeInHierarchy)
                .SelectMany(t => t.gameObject.Components).OfType<T>().ToArray();
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject _gameObject;

        public GameObject gameObject { get { return _gameObject; } internal set { _gameObject = value; } }
        public Transform transform { get { return _gameObject.transform; } }
        public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }

        public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
        public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;
        [NonSerialized] internal bool Awoken, Enabled, Started;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                Engine.Refresh(transform);
            }
        }

        public bool isActiveAndEnabled { get { return Enabled; } }

        #region Messages

        private static readonly Dictionary<(Type, string), MethodInfo> Messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls a Unity message by name, private ones too, as the engine does.</summary>
        internal void Send(string message)
        {
            var key = (GetType(), message);
            if (!Messages.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = GetType(); t != null && method == null; t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                Messages[key] = method;
            }
            if (method == null) return;
            // As in Unity, a script's exception is logged and the frame goes on.
            try { method.Invoke(this, null); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        #endregion
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine(this, routine);
            if (c.Step()) Engine.Coroutines.Add(c);
            return c;
        }

        public static void print(object message) { Debug.Log(message); }
    }

    #region Coroutines

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;
        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }

    public class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour Owner;
        private readonly IEnumerator _routine;
        private float _resumeAt;
        internal readonly int StartFrame = Engine.Frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            _routine = routine;
        }

        /// <summary>Runs to the next yield; false once the routine has ended.</summary>
        internal bool Step()
        {
            if (Time.time < _resumeAt) return true;
            if (!_routine.MoveNext()) return false;
            // Only WaitForSeconds delays the routine; any other yielded value, a Coroutine
            // included, resumes it on the next step, while Unity waits for a yielded Coroutine to
            // finish.
            if (_routine.Current is WaitForSeconds wait) _resumeAt = Time.time + wait.Seconds;
            return true;
        }
    }

    #endregion

    /// <summary>Copies a game object tree for Instantiate, as Unity's serializer does.</summary>
    internal static class Copier
    {
        internal static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            var pairs = new List<(Component, Component)>();
            GameObject copy = CopyObject(source, null, map, pairs);
            foreach (var (from, to) in pairs) CopyFields(from, to, map);
            return copy;
        }

        private static GameObject CopyObject(GameObject source, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var copy = new GameObject(source.name, source.transform.GetType());
            map[source] = copy;
            CopyFields(source, copy, map);
            foreach (Component c in source.Components)
            {
                Component made = c is Transform ? copy.transform : (Component)New(c.GetType());
                if (!(c is Transform)) copy.Attach(made);
                map[c] = made;
                pairs.Add((c, made));
            }
            copy.transform.Link(parent);
            foreach (Transform child in source.transform.Children)
                CopyObject(child.gameObject, copy.transform, map, pairs);
            return copy;
        }

        private static object New(Type type)
        {
            return type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
        }

        /// <summary>Public and [SerializeField] fields; all fields of the stand-ins' own types.</summary>
        private static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField)) || t.Assembly == typeof(Object).Assembly))
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        private static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (map.TryGetValue(value, out object mapped)) return mapped;
            Type type = value.GetType();
            if (value is Object || type.IsValueType || value is string) return value;
            if (value is Delegate) return null;
            // A UnityEvent comes back fresh and empty, while Unity copies its persistent listeners
            // to the clone.
            if (value is Events.UnityEventBase) return New(type);
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                map[value] = copy;
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            // Dictionaries are deep-copied here, though Unity's serializer skips them and the
            // clone keeps the dictionary its own constructor made.
            if (value is IDictionary dictionary)
            {
                var copy = (IDictionary)New(type);
                map[value] = copy;
                foreach (DictionaryEntry e in dictionary) copy[e.Key] = CopyValue(e.Value, map);
                return copy;
            }
            if (value is IList list)
            {
                var copy = (IList)New(type);
                map[value] = copy;
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            // Objects of non-serializable classes end up shared with the original; Unity skips
            // such fields, leaving the clone's constructed value.
            if (!type.IsSerializable) return value;
            object made = New(type);
            map[value] = made;
            CopyFields(value, made, map);
            return made;
        }
    }
}
