using TellaDor;
using TellaDor.Model;
using UnityEngine;

namespace RouteCreator {
    public interface IDependencySolver {

        /// <summary>
        /// The constraint lets callers get a concrete node type back, already attached under the
        /// given parent.
        /// </summary>
        T Create<T>(Node parent) where T : Node;

        /// <summary>
        /// For setting node following NodeAdapter transforms parent canvas
        /// </summary>
        Canvas GetCanvas();
    }
}
