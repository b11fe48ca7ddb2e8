// Stand-in for UnityEngine.Events' UnityEvent and UnityAction (the engine is not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        protected readonly List<Delegate> listeners = new List<Delegate>();

        /// <summary>
        /// Unity's UnityEvent also offers RemoveListener and serialized listeners, which this stub
        /// lacks.
        /// </summary>
        public void RemoveAllListeners() { listeners.Clear(); }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (Delegate listener in listeners.ToArray()) ((UnityAction)listener)(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg0) { foreach (Delegate listener in listeners.ToArray()) ((UnityAction<T0>)listener)(arg0); }
    }
}
