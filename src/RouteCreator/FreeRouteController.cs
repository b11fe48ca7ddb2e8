using System.Collections.Generic;
using UnityEngine;

namespace RouteCreator {
    /// <summary>
    /// A free route: its nodes are child objects, in the order they were placed.
    /// </summary>
    public class FreeRouteController : MonoBehaviour {

        public List<FreeRouteNode> nodes = new List<FreeRouteNode>();

        public FreeRouteNode AddNode(Vector3 position) {
            GameObject node = new GameObject("FreeRouteNode" + nodes.Count);
            node.transform.SetParent(transform);
            node.transform.position = position;
            FreeRouteNode freeRouteNode = node.AddComponent<FreeRouteNode>();
            nodes.Add(freeRouteNode);
            return freeRouteNode;
        }
    }
}
