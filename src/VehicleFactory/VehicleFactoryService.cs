using UnityEngine;
using VehicleDynamics.ComponentBasedModel;

namespace VehicleFactory
{
    /// <summary>
    /// Makes a vehicle from its prefab and wires its component-based parts.
    /// </summary>
    public class VehicleFactoryService : SimpleVehicleFactoryService
    {
        public override GameObject Create(GameObject prefab, Transform parent)
        {
            var vehicle = base.Create(prefab, parent);
            new VehicleComponentContainer(vehicle).Initialize();
            return vehicle;
        }
    }
}
