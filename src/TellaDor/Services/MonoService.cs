using UnityEngine;

namespace TellaDor.Services
{
    /// <summary>
    /// Base for services that live on a scene object.
    /// </summary>
    public abstract class MonoService : MonoBehaviour, IService
    {
        public virtual string ServiceName { get { return GetType().Name; } }
        public bool IsServiceReady { get; protected set; }
        public abstract event ServiceReady OnServiceReady;
        public abstract event ServiceInitializationFailed OnServiceFailed;

        /// <summary>
        /// True when another live object of the same service type exists in the scene.
        /// </summary>
        protected bool CheckInstance()
        {
            foreach (Object other in FindObjectsOfType(GetType()))
            {
                if (other != this)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
