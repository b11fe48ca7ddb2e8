using UnityEngine;

namespace RouteCreator {
    /// <summary>
    /// Receives the pointer input of the route creator.
    /// </summary>
    public class InputReceiver : MonoBehaviour {
    }
}
