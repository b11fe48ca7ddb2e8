using TellaDor;
using TellaDor.Model;
using UnityEngine;

namespace RouteCreator {
    /// <summary>
    /// Main target to be placed. A free route node can contain assets of a single type.
    /// </summary>
    public enum AssetType {
        /// <summary>
        /// Members map to ints by declaration order, so new asset types should be appended at the
        /// end.
        /// </summary>
        pedrestrian,
        vehicle,
        ball,
        animal,
        logsimVehicle
    }
}
