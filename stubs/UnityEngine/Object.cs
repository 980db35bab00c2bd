// Unity engine stand-in: Object, GameObject, Component, Behaviour, MonoBehaviour and Transform.
// A plain replacement for the members the game's scripts call; the player loop is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private string _name = "";
        internal bool destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return other is Object o ? this == o : (other == null && IsNull(this)); }

        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Engine.Clone(original, null, position, rotation); }

        public static void Destroy(Object obj) { Engine.Destroy(obj); }
        public static void DontDestroyOnLoad(Object target) { Engine.KeepOnLoad(target); }

        public static Object FindObjectOfType(Type type) { return Engine.FindObjectsOfType(type).FirstOrDefault(); }
        public static Object[] FindObjectsOfType(Type type) { return Engine.FindObjectsOfType(type).ToArray(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool isAsset;
        internal bool placeholder;
        private readonly Transform _transform;

        public string tag = "Untagged";
        public int layer;

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            // Every object gets a RectTransform here. Unity gives a new GameObject a plain
            // Transform.
            _transform = new RectTransform();
            _transform.gameObject = this;
            components.Add(_transform);
            Engine.Register(this);
        }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelfValue && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            bool before = activeInHierarchy;
            activeSelfValue = value;
            Engine.ActiveChanged(this, before);
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (placeholder) Engine.FillPlaceholder(c);
            Engine.ComponentAdded(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            // Unity's GetComponent never adds anything and returns null for a missing component.
            // Here a placeholder object creates the missing concrete component on demand.
            if (placeholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract) return AddComponent(type);
            return null;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public T[] GetComponents<T>() { return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            found.AddRange(go.components.Where(c => c is T && !c.destroyed).Cast<T>());
            foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, includeInactive, found);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray()) Engine.CallMessage(c, methodName, value);
        }

        public static GameObject Find(string name)
        {
            return Engine.SceneObjects().FirstOrDefault(g => g.activeInHierarchy && Engine.Matches(g, name));
        }

        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.SceneObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject == null ? null : gameObject.transform; } }
        public override string name
        {
            get { return gameObject == null ? base.name : gameObject.name; }
            set { if (gameObject == null) base.name = value; else gameObject.name = value; }
        }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public T GetComponent<T>() { return gameObject == null ? default(T) : gameObject.GetComponent<T>(); }

        // 内部状态: 引擎的生命周期记录
        internal bool awoken, started;
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;
        public bool enabled
        {
            get { return _enabled; }
            set { if (_enabled == value) return; _enabled = value; Engine.EnabledChanged(this); }
        }
        public bool isActiveAndEnabled { get { return _enabled && gameObject != null && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform _parent;
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == this) return;
            Vector3 world = position;
            bool before = gameObject.activeInHierarchy;
            if (_parent != null) _parent.children.Remove(this);
            _parent = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays) position = world;
            Engine.ActiveChanged(gameObject, before);
        }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
            set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Vector3 lossyScale
        {
            get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
        }

        public Vector3 eulerAngles
        {
            get { return _parent == null ? localEulerAngles : _parent.eulerAngles + localEulerAngles; }
            set { localEulerAngles = _parent == null ? value : value - _parent.eulerAngles; }
        }

        /// <summary>
        /// Rotation is ignored, so the point is only scaled and offset. Unity's TransformPoint also
        /// rotates it by the transform's rotation.
        /// </summary>
        public Vector3 TransformPoint(Vector3 p) { return position + Vector3.Scale(lossyScale, p); }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, d = p - position;
            return new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
        }

        public Transform root { get { return _parent == null ? this : _parent.root; } }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
    }
}
