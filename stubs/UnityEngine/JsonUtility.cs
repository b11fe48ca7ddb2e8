// Stand-in for UnityEngine's JsonUtility (the engine is not available here): Unity's field rules on top of Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    /// <summary>
    /// Objects are written and filled through Newtonsoft.Json. The contract resolver keeps only the
    /// fields whose types Allowed accepts, and makes each of them readable and writable.
    /// </summary>
    public static class JsonUtility
    {
        private class FieldsOnly : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var members = new List<MemberInfo>();
                Type declaring = null;
                int at = 0;
                foreach (FieldInfo f in Cloner.SerializedFields(objectType, typeof(MonoBehaviour)))
                {
                    if (f.DeclaringType != declaring)
                    {
                        declaring = f.DeclaringType;
                        at = 0;
                    }
                    if (Allowed(f.FieldType))
                        members.Insert(at++, f);
                }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                return p;
            }

            private static bool Allowed(Type t)
            {
                if (t.IsArray)
                    return t.GetArrayRank() == 1 && Allowed(t.GetElementType());
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                    return Allowed(t.GetGenericArguments()[0]);
                if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.Namespace == "UnityEngine" && t.IsValueType)
                    return true;
                return !t.IsGenericType && !typeof(Object).IsAssignableFrom(t) && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false);
            }
        }

        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldsOnly(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            NullValueHandling = NullValueHandling.Include
        };

        public static string ToJson(object obj) { return ToJson(obj, false); }

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null)
                return "";
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
        }

        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json))
                return default(T);
            // Here a type derived from Object, such as a MonoBehaviour, is built with its
            // parameterless constructor and then filled. Unity's FromJson throws an
            // ArgumentException for such types instead.
            object obj = Activator.CreateInstance(typeof(T), true);
            JsonConvert.PopulateObject(json, obj, settings);
            return (T)obj;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (!string.IsNullOrEmpty(json))
                JsonConvert.PopulateObject(json, objectToOverwrite, settings);
        }
    }
}
