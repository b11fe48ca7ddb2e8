/*
 * Exposes the physics base and a lookup of interior components by type.
 */
using VehiclePhysics;

namespace VehicleDynamics
{
    public interface IVehicle
    {
        VehicleBase VehicleBase { get; }

        T GetInteriorComponent<T>();
    }
}
