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
            waypoints.Add(new Waypoint { position = position, tags = new List<string>(tags) });
        }

        /// <summary>
        /// Sum of the straight segments between consecutive waypoints.
        /// </summary>
        public float Distance {
            get {
                float distance = 0f;
                for (int i = 1; i < waypoints.Count; i++) {
                    distance += Vector3.Distance(waypoints[i - 1].position, waypoints[i].position);
                }
                return distance;
            }
        }

        public List<int> GetTaggedIndices(string tag) {
            List<int> indices = new List<int>();
            for (int i = 0; i < waypoints.Count; i++) {
                if (waypoints[i].tags.Contains(tag)) {
                    indices.Add(i);
                }
            }
            return indices;
        }
    }
}
