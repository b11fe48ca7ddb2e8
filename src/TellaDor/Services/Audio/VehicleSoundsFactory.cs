using UnityEngine;
using Zenject;

namespace TellaDor.Services.Audio
{
    /// <summary>
    /// Creates the vehicle's sound objects: a copy of each prefab under the parent, injected by
    /// the container. False when there was nothing to create.
    /// </summary>
    public class VehicleSoundsFactory : IFactory<GameObject[], GameObject, bool>
    {
        [Inject] private DiContainer container = default;

        public bool Create(GameObject[] prefabs, GameObject parent)
        {
            if (prefabs == null || prefabs.Length == 0)
            {
                return false;
            }
            foreach (GameObject prefab in prefabs)
            {
                container.InstantiatePrefab(prefab, parent.transform);
            }
            return true;
        }
    }
}
