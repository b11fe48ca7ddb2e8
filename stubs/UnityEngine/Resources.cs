// Stand-in for UnityEngine's Resources (the engine is not available here): assets come from Host.AddResource.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path) { return Host.resources.TryGetValue(path, out Object o) ? o : null; }

        /// <summary>
        /// Gathers scene objects and Host resources only; Unity also returns every other loaded
        /// asset.
        /// </summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            var result = new List<T>(Object.FindObjectsOfType<T>(true));
            foreach (Object o in Host.resources.Values)
                if (o is GameObject go && go)
                    result.AddRange(go.GetComponentsInChildren<T>(true));
                else if (o is T t && o && !result.Contains(t))
                    result.Add(t);
            return result.ToArray();
        }
    }
}
