using UnityEngine;

namespace VehicleDynamics.ComponentBasedModel
{
    /// <summary>
    /// A part of a component-based vehicle: first takes what it needs from the container, then
    /// initialises with it.
    /// </summary>
    public abstract class BaseVehicleComponent : MonoBehaviour
    {
        public virtual void InjectDependencies(IContainer container)
        {
        }

        public virtual void InitWithDependencies()
        {
        }
    }
}
