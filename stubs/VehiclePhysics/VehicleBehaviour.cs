// Stand-in for the vehicle physics engine's VehicleBehaviour: a component that joins the VehicleBase above it
// while enabled and receives the vehicle's enable/disable, frame and physics-step calls.
using UnityEngine;

namespace VehiclePhysics
{
    public class VehicleBehaviour : MonoBehaviour
    {
        public VehicleBase vehicle { get; private set; }

        protected virtual void OnEnable()
        {
            vehicle = GetComponentInParent<VehicleBase>();
            if (vehicle != null)
                vehicle.AddBehaviour(this);
        }

        protected virtual void OnDisable()
        {
            if (vehicle != null)
                vehicle.RemoveBehaviour(this);
        }

        public virtual void OnEnableVehicle() { }
        public virtual void OnDisableVehicle() { }
        public virtual void UpdateVehicle() { }
        public virtual void FixedUpdateVehicle() { }
    }
}
