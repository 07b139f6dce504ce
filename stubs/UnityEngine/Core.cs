// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal string m_Name = "";
        [NonSerialized] internal bool destroyed;

        public string name
        {
            get { return this is Component c && !ReferenceEquals(c.m_GameObject, null) ? c.m_GameObject.m_Name : m_Name; }
            set { if (this is Component c && !ReferenceEquals(c.m_GameObject, null)) c.m_GameObject.m_Name = value; else m_Name = value; }
        }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        public override bool Equals(object other) { return other is Object o ? this == o : (other == null && IsNull(this)); }

        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// This gives the name alone. Unity's Object.ToString adds the type in brackets after the
        /// name.
        /// </summary>
        public override string ToString() { return name; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj)) EngineLoop.ScheduleDestroy(obj, t);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return EngineLoop.Instantiate(original, position, rotation, true);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)EngineLoop.Instantiate(original, Vector3.zero, Quaternion.identity, false);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)EngineLoop.Instantiate(original, position, rotation, true);
        }
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal Transform m_Transform;
        [NonSerialized] internal bool m_Active = true;
        [NonSerialized] internal bool isAsset;
        [NonSerialized] internal string scene;
        [NonSerialized] internal bool wasActive;

        public int layer { get; set; }

        /// <summary>
        /// Any string is stored. Unity throws when a tag is set that is not defined in the
        /// project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            m_Transform = new Transform();
            Attach(m_Transform);
            EngineLoop.Register(this);
            foreach (Type t in components) AddComponent(t);
        }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            components.Add(c);
        }

        public Transform transform { get { return m_Transform; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return m_Active; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !m_Active) return false;
                Transform p = m_Transform.m_Parent;
                return ReferenceEquals(p, null) || p.m_GameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (destroyed || m_Active == value) return;
            m_Active = value;
            EngineLoop.UpdateActivation(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return m_Transform;
            Component c = (Component)Activator.CreateInstance(type, true);
            EngineLoop.InitSerialized(c);
            Attach(c);
            EngineLoop.ComponentAdded(c);
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (!c.destroyed && c is T t) return t;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
                if (!c.destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> list = new List<T>();
            CollectInChildren(list);
            return list.ToArray();
        }

        void CollectInChildren<T>(List<T> list)
        {
            if (!activeInHierarchy) return;
            foreach (Component c in components)
                if (!c.destroyed && c is T t) list.Add(t);
            foreach (Transform child in m_Transform.children.ToArray())
                child.m_GameObject.CollectInChildren(list);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }

        /// <summary>Calls the method of that name on every component of this object, whatever its visibility.</summary>
        public void SendMessage(string methodName, object value)
        {
            // Unlike Unity, this sends to objects that are not active. With no receiving method it
            // silently does nothing, whereas Unity's default of requiring a receiver logs an
            // error. The method is picked by name alone, the first with at most one parameter, and
            // the argument is converted to that parameter's type.
            foreach (Component c in components.ToArray())
                if (!c.destroyed && c is MonoBehaviour mb) EngineLoop.Call(mb, methodName, value);
        }

        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null); }

        public void BroadcastMessage(string methodName, object value)
        {
            if (!activeInHierarchy) return;
            SendMessage(methodName, value);
            foreach (Transform child in m_Transform.children.ToArray())
                child.m_GameObject.BroadcastMessage(methodName, value);
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject m_GameObject;
        [NonSerialized] internal bool awoken;

        public GameObject gameObject { get { return m_GameObject; } }

        public Transform transform { get { return m_GameObject.m_Transform; } }

        public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }

        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }

        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }

        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; !ReferenceEquals(t, null); t = t.m_Parent)
            {
                T c = t.m_GameObject.GetComponent<T>();
                if (c is Object o && o != null) return c;
            }
            return default(T);
        }

        public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName, null); }

        public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }

        public void BroadcastMessage(string methodName) { m_GameObject.BroadcastMessage(methodName, null); }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (!value && this is Collider2D c) Physics2D.EndContacts(c);
                if (!destroyed && awoken && m_GameObject.activeInHierarchy)
                    EngineLoop.Call(this, value ? "OnEnable" : "OnDisable", null);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartCoroutine(this, routine); }

        public void StopAllCoroutines() { EngineLoop.StopCoroutines(this); }

        public static void print(object message) { Debug.Log(message); }
    }

    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform m_Parent;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        [NonSerialized] Vector3 m_LocalPosition = Vector3.zero;
        [NonSerialized] Quaternion m_LocalRotation = Quaternion.identity;
        [NonSerialized] Vector3 m_LocalScale = Vector3.one;

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

        public Vector3 localEulerAngles
        {
            get { return m_LocalRotation.eulerAngles; }
            set { m_LocalRotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public Vector3 position
        {
            get { return ReferenceEquals(m_Parent, null) ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = ReferenceEquals(m_Parent, null) ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return ReferenceEquals(m_Parent, null) ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = ReferenceEquals(m_Parent, null) ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public Vector3 lossyScale
        {
            get { return ReferenceEquals(m_Parent, null) ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
        }

        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 right { get { return rotation * Vector3.right; } }

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, null) || p.destroyed) p = null;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            bool wasActive = m_GameObject.activeInHierarchy;
            if (!ReferenceEquals(m_Parent, null)) m_Parent.children.Remove(this);
            m_Parent = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                m_LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            if (wasActive != m_GameObject.activeInHierarchy) EngineLoop.UpdateActivation(m_GameObject);
        }

        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public Transform root { get { return ReferenceEquals(m_Parent, null) ? this : m_Parent.root; } }

        /// <summary>
        /// This scales by the lossy scale before it rotates, so it differs from Unity's full matrix
        /// chain when a rotation sits under a non-uniform scale. For example, take a parent scaled
        /// (2,1,1) and a child turned 90° about z: the child's point (1,0,0) maps here to (0,2,0)
        /// from the parent's origin, while Unity gives (0,1,0).
        /// </summary>
        public Vector3 TransformPoint(Vector3 p)
        {
            return position + rotation * Vector3.Scale(lossyScale, p);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            Vector3 v = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
        }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position = position + (relativeTo == Space.Self ? TransformDirection(translation) : translation);
        }

        public void Rotate(Vector3 eulerAngles)
        {
            m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z);
        }

        internal void CopyLocal(Transform from)
        {
            m_LocalPosition = from.m_LocalPosition;
            m_LocalRotation = from.m_LocalRotation;
            m_LocalScale = from.m_LocalScale;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    public abstract class PropertyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }
}
