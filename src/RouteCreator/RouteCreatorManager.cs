/*
 * Creates empty route objects as children of this object, each carrying a FreeRouteController. The
 * user route is created once and then reused, while traffic routes accumulate in a list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RouteCreator {
    /// <summary>
    /// Builds the user vehicle's route and one traffic route per traffic vehicle, each as a child
    /// object.
    /// </summary>
    public class RouteCreatorManager : MonoBehaviour {

        public GameObject UserVehicleRoute { get; private set; }
        public List<GameObject> TrafficRoutes { get; private set; } = new List<GameObject>();

        public void CreateUserVehicleRoute() {
            // The engine's null test also treats a destroyed route as missing, so a new one is
            // made then.
            if (UserVehicleRoute == null) {
                UserVehicleRoute = CreateRoute("UserVehicleRoute");
            }
        }

        /// <summary>
        /// Each call appends one route per id with no duplicate check, so passing the same ids
        /// twice gives two routes of the same name.
        /// </summary>
        public void CreateTrafficRoute(IEnumerable<VehicleFactory.TrafficVehicleInfo.Id> trafficVehicles) {
            foreach (VehicleFactory.TrafficVehicleInfo.Id vehicle in trafficVehicles) {
                TrafficRoutes.Add(CreateRoute("TrafficRoute_" + vehicle));
            }
        }

        private GameObject CreateRoute(string routeName) {
            // The name is "TrafficRoute_" followed by the id's text, or "UserVehicleRoute".
            GameObject route = new GameObject(routeName);
            route.transform.SetParent(transform);
            route.AddComponent<FreeRouteController>();
            return route;
        }
    }
}
