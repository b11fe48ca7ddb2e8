using UnityEngine;

namespace RouteCreator {
    /// <summary>
    /// The camera rig of the route creator.
    /// </summary>
    public class AWSCamera : MonoBehaviour {
    }
}
