using UnityEngine;

namespace VehicleFactory
{
    /// <summary>
    /// Makes a vehicle as a plain copy of its prefab.
    /// </summary>
    public class SimpleVehicleFactoryService : IVehicleFactory
    {
        public virtual GameObject Create(GameObject prefab, Transform parent)
        {
            return Object.Instantiate(prefab, parent);
        }
    }
}
