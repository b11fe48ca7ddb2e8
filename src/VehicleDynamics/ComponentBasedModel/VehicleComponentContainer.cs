using UnityEngine;

namespace VehicleDynamics.ComponentBasedModel
{
    /// <summary>
    /// Container over a vehicle's hierarchy: all its components get their dependencies before
    /// any of them initialises.
    /// </summary>
    public class VehicleComponentContainer : IContainer
    {
        private readonly GameObject root;

        public VehicleComponentContainer(GameObject root)
        {
            this.root = root;
        }

        public T GetVehicleComponent<T>()
        {
            return root.GetComponentInChildren<T>();
        }

        public void Initialize()
        {
            var components = root.GetComponentsInChildren<BaseVehicleComponent>();
            foreach (var component in components)
            {
                component.InjectDependencies(this);
            }
            foreach (var component in components)
            {
                component.InitWithDependencies();
            }
        }
    }
}
