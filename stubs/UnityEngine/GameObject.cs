// Stand-in for UnityEngine's GameObject (the engine is not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform m_Transform;
        internal bool dying;
        private bool m_Active = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            m_Transform = new Transform();
            Attach(m_Transform);
            Host.objects.Add(this);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get { return m_Active; } }
        public bool activeInHierarchy { get { return m_Active && !dying && (m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy); } }
        /// <summary>
        /// A tag not defined in the project just compares unequal here; Unity reports it as an
        /// error.
        /// </summary>
        public bool CompareTag(string tag) { return this.tag == tag; }

        public void SetActive(bool value)
        {
            if (value == m_Active)
                return;
            bool was = activeInHierarchy;
            m_Active = value;
            if (was != activeInHierarchy)
                Host.ActiveChanged(this, !was);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null)
                    AddComponent(r.m_Type0);
            if (type.IsDefined(typeof(DisallowMultipleComponent), true) && GetComponent(type) != null)
            {
                Debug.LogError("Can't add component '" + type.Name + "' to " + name + " because it does not allow multiple instances.");
                return null;
            }
            if (type.IsInstanceOfType(m_Transform))
                return m_Transform;
            var c = (Component)Activator.CreateInstance(type, true);
            if (c is Transform t)
            {
                t.CopyFrom(m_Transform);
                m_Transform.gameObject = null;
                m_Transform.destroyed = true;
                components[0] = t;
                t.gameObject = this;
                m_Transform = t;
                return t;
            }
            Attach(c);
            if (activeInHierarchy && !Host.loading)
                Host.Activate(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c))
                    return c;
            return null;
        }

        public T[] GetComponents<T>() { return ToArray<T>(components.FindAll(c => !c.destroyed && c is T)); }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            var found = new List<Component>();
            Collect(this, type, includeInactive, found);
            return found.Count > 0 ? found[0] : null;
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<Component>();
            Collect(this, typeof(T), includeInactive, found);
            return ToArray<T>(found);
        }

        private static void Collect(GameObject go, Type type, bool includeInactive, List<Component> found)
        {
            if (!includeInactive && !go.activeInHierarchy)
                return;
            found.AddRange(go.components.FindAll(c => !c.destroyed && type.IsInstanceOfType(c)));
            foreach (Transform child in go.m_Transform.children.ToArray())
                Collect(child.gameObject, type, includeInactive, found);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = m_Transform; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent(typeof(T)) is Component c)
                    return (T)(object)c;
            return default(T);
        }

        private static T[] ToArray<T>(List<Component> found) { return found.ConvertAll(c => (T)(object)c).ToArray(); }

        /// <summary>
        /// A name with '/' is matched here only from a root object, with a leading '/' or without;
        /// in Unity only a leading '/' makes the first name a root, and without it the path may
        /// start below the root.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Host.objects.ToArray())
            {
                if (!go.activeInHierarchy)
                    continue;
                if (name.Contains("/"))
                {
                    string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                    if (go.m_Transform.parent == null && go.name == parts[0] && go.m_Transform.Find(parts[1]) is Transform t && t.gameObject.activeInHierarchy)
                        return t.gameObject;
                }
                else if (go.name == name)
                    return go;
            }
            return null;
        }
    }
}
