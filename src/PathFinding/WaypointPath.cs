/*
 * Serializable list of waypoints, each with a position and a list of string tags, read by index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PathFinding {
    /// <summary>
    /// An ordered list of waypoints, each with a position and its tags.
    /// </summary>
    [Serializable]
    public class WaypointPath {

        [Serializable]
        public class Waypoint {
            public Vector3 position;
            /// <summary>
            /// The list starts empty, so a waypoint made without Add still has a non-null tag list.
            /// </summary>
            public List<string> tags = new List<string>();
        }

        public List<Waypoint> waypoints = new List<Waypoint>();

        public int Length {
            get { return waypoints.Count; }
        }

        public Vector3 GetPosition(int index) {
            return waypoints[index].position;
        }

        public void Add(Vector3 position, params string[] tags) {
            // Copies the tags into a new list, so later changes to the passed array do not reach
            // the waypoint.
            waypoints.Add(new Waypoint { position = position, tags = new List<string>(tags) });
        }
    }
}
