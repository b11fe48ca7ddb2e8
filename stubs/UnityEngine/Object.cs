// Stand-in for UnityEngine's Object (the engine is not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// An object marked destroyed counts as null for ==, != and bool, as in Unity. Destroy only
    /// queues the object in Host.pendingDestroy, and the Find methods also search Host.assets.
    /// </summary>
    public class Object
    {
        private static int nextId = 1;
        private readonly int id = nextId++;
        private string m_Name = "";
        internal bool destroyed;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        public override int GetHashCode() { return id; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

        private static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn)
                return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static Object Instantiate(Object original) { return Cloner.Clone(original, null, false); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, false); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Clone(original, parent, false); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Cloner.Clone(original, parent, worldPositionStays); }

        public static void Destroy(Object obj)
        {
            if (obj)
                Host.pendingDestroy.Add(obj);
        }

        public static void DestroyImmediate(Object obj) { Host.DestroyNow(obj); }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T), false); }

        public static Object FindObjectOfType(Type type, bool includeInactive)
        {
            Object[] all = FindObjectsOfType(type, includeInactive);
            return all.Length > 0 ? all[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType<T>(false); }
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T), includeInactive), o => (T)o); }
        public static Object[] FindObjectsOfType(Type type) { return FindObjectsOfType(type, false); }
        public static Object[] FindObjectsOfType(Type type, bool includeInactive)
        {
            var result = new List<Object>();
            foreach (GameObject go in Host.objects.ToArray())
            {
                if (go.destroyed || !includeInactive && !go.activeInHierarchy)
                    continue;
                if (type.IsInstanceOfType(go))
                    result.Add(go);
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c))
                        result.Add(c);
            }
            foreach (Object o in Host.assets)
                if (!o.destroyed && type.IsInstanceOfType(o) && !result.Contains(o))
                    result.Add(o);
            return result.ToArray();
        }
    }
}
