/*
 * Creates a vehicle object from a prefab under a given parent.
 */
using UnityEngine;

namespace VehicleFactory
{
    public interface IVehicleFactory
    {
        GameObject Create(GameObject prefab, Transform parent);
    }
}
