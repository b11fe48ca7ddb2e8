/*
 * Lookup of a vehicle component by type, which VehicleComponentContainer answers from its
 * hierarchy.
 */
namespace VehicleDynamics.ComponentBasedModel
{
    public interface IContainer
    {
        T GetVehicleComponent<T>();
    }
}
