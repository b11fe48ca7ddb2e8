// Stand-in for the copy that UnityEngine's Object.Instantiate makes (the engine is not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            if (!original)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<Object, Object>());
                copy.name = original.name + "(Clone)";
                Host.assets.Add(copy);
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, map);
            clone.SetActive(false);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component c && !(c is Transform))
                    CopyFields(c, pair.Value, map);
            clone.name = source.name + "(Clone)";
            if (parent == null || worldPositionStays)
            {
                clone.transform.position = source.transform.position;
                clone.transform.rotation = source.transform.rotation;
            }
            if (parent != null)
                clone.transform.SetParent(parent, worldPositionStays);
            clone.SetActive(source.activeSelf);
            return map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name);
            go.tag = source.tag;
            if (!source.activeSelf)
                go.SetActive(false);
            map[source] = go;
            foreach (Component c in source.components)
            {
                Component copy;
                if (c is Transform t)
                {
                    if (t.GetType() != typeof(Transform))
                        go.AddComponent(t.GetType());
                    copy = go.transform;
                    copy.transform.localPosition = t.localPosition;
                    copy.transform.localRotation = t.localRotation;
                    copy.transform.localScale = t.localScale;
                    if (t is RectTransform)
                        CopyFields(t, copy, map);
                }
                else
                {
                    copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    go.Attach(copy);
                    if (c is Behaviour b)
                        ((Behaviour)copy).enabled = b.enabled;
                }
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        // Unity's rule for script fields; the stand-ins' own (engine) fields are all kept, except readonly ones.
        private static bool IsSerialized(FieldInfo f, bool engineState)
        {
            if (f.IsStatic || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType))
                return false;
            if (engineState && f.DeclaringType.Assembly == typeof(Object).Assembly)
                return true;
            // A non-public field marked only [SerializeReference] is skipped here, though Unity
            // serializes it, and by reference, so an object shared between such fields stays
            // shared in Unity's clone.
            return !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type, Type stop, bool engineState = false)
        {
            for (Type t = type; t != null && t != stop && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (IsSerialized(f, engineState))
                        yield return f;
        }

        private static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth = 0)
        {
            Type stop = from is MonoBehaviour ? typeof(MonoBehaviour) : from is Transform ? typeof(Transform) : from is Component ? typeof(Component) : typeof(Object);
            foreach (FieldInfo f in SerializedFields(from.GetType(), stop, true))
                if (Copy(f.GetValue(from), map, depth, out object value))
                    f.SetValue(to, value);
        }

        // Copies a field value as the engine's serializer would; false for values it does not serialize (the copy keeps its own).
        private static bool Copy(object value, Dictionary<Object, Object> map, int depth, out object copy)
        {
            copy = value;
            // Every value-type field is copied whole, even a struct without [Serializable] that
            // Unity would not serialize, and an array or list inside such a struct stays shared
            // with the original; a null field also stays null, where Unity's clone gets an empty
            // array or list or a new instance of a [Serializable] class.
            if (value == null || value is string || value.GetType().IsValueType)
                return true;
            if (value is Object o)
            {
                copy = map.TryGetValue(o, out Object mapped) ? mapped : o;
                return true;
            }
            Type type = value.GetType();
            if (depth > 10)
                return false;
            if (value is Array array)
            {
                var items = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    items.SetValue(Copy(array.GetValue(i), map, depth + 1, out object item) ? item : array.GetValue(i), i);
                copy = items;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (object element in (IList)value)
                    list.Add(Copy(element, map, depth + 1, out object item) ? item : element);
                copy = list;
                return true;
            }
            if (!type.IsDefined(typeof(SerializableAttribute), false))
                return false;
            copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
            CopyFields(value, copy, map, depth + 1);
            return true;
        }
    }
}
