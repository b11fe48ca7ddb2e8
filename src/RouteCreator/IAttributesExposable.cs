/*
 * Contract exposing an asset's transform, rotation, game object, kind flags, animator, lights,
 * distance traveled, AssetType and mesh extents; transform, eulerAngles, animator, lights and
 * meshExtents can also be set.
 */
using TellaDor;
using TellaDor.Model;
using UnityEngine;

namespace RouteCreator {
    public interface IAttributesExposable {

        #region Common_Attributes
        UnityEngine.Transform transform { get; set; }
        Vector3 eulerAngles { get; set; }
        GameObject gameObject { get; }
        bool isPedestrian { get; }
        bool isVehicle { get; }
        bool isBall { get; }
        bool isBicycle { get; }
        #endregion

        Animator animator { get; set; }
        bool lights { get; set; }
        float distanceTraveled { get; }
        AssetType type { get; }
        Vector3 meshExtents { get; set; }
    }
}
