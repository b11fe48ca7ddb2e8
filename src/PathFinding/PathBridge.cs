using UnityEngine;

namespace PathFinding {
    /// <summary>
    /// Hands a waypoint path to the FSM actions. An empty path is built from the child transforms
    /// in order, each child's tag becoming its waypoint tag.
    /// </summary>
    public class PathBridge : MonoBehaviour {

        [SerializeField] private WaypointPath path = new WaypointPath();

        public WaypointPath Path {
            get {
                if (path.Length == 0) {
                    foreach (Transform child in transform) {
                        path.Add(child.position, child.tag);
                    }
                }
                return path;
            }
        }
    }
}
