/*
 * Returns the game object's component of type T, adding a new one first when the object has none.
 */
using UnityEngine;

namespace FENVENIA.PerformanceDebugger
{
    public static class GameObjectUtils
    {
        public static T GetOrAddComponent<T>(GameObject gameObject) where T : Component
        {
            T component = gameObject.GetComponent<T>();
            // The bool test also counts a destroyed component as missing, so a new one is added in
            // that case.
            return component ? component : gameObject.AddComponent<T>();
        }
    }
}
