/*
 * Gives derived components guarded access to a VehicleBase's data channels. The vehicle is found
 * lazily in the parents or set through SetVehiclePhysics.
 */
using UnityEngine;
using VehiclePhysics;

namespace VehicleDynamics
{
    /// <summary>
    /// Base of the interior components that read and write the vehicle's data channels.
    /// </summary>
    public abstract class VehicleDataComponent : MonoBehaviour, IVehiclePhysicsReliant
    {
        private VehicleBase vehicleBase;

        protected VehicleBase PhysicsVehicle
        {
            get
            {
                // Unity's null check also treats a destroyed vehicle as null, so the lookup runs
                // again. With no parent vehicle, the lookup is retried on every access.
                if (vehicleBase == null)
                {
                    vehicleBase = GetComponentInParent<VehicleBase>();
                }
                return vehicleBase;
            }
        }

        public void SetVehiclePhysics(VehicleBase vehicle)
        {
            vehicleBase = vehicle;
        }

        protected int GetData(int channel, int id)
        {
            // Without a vehicle, reads return 0 and writes are dropped, so flags read as false
            // instead of throwing.
            return PhysicsVehicle != null ? PhysicsVehicle.data.Get(channel, id) : 0;
        }

        protected void SetData(int channel, int id, int value)
        {
            if (PhysicsVehicle != null)
            {
                PhysicsVehicle.data.Set(channel, id, value);
            }
        }
    }
}
