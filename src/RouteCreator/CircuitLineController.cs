using System.Collections.Generic;
using UnityEngine;

namespace RouteCreator {
    /// <summary>
    /// A circuit line: its nodes are child objects, in the order they were placed.
    /// </summary>
    public class CircuitLineController : MonoBehaviour {

        public List<Transform> nodes = new List<Transform>();

        public Transform AddNode(Vector3 position) {
            Transform node = new GameObject("CircuitLineNode" + nodes.Count).transform;
            node.SetParent(transform);
            node.position = position;
            nodes.Add(node);
            return node;
        }
    }
}
