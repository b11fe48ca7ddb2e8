using TellaDor;
using TellaDor.Model;
using UnityEngine;

namespace RouteCreator {
    public enum LightsOption {
        off,
        left,
        right,
        emergency
    }

    public enum RandomVehicleList {
        trucksAndCars,
        trucks,
        cars
    }

    /// <summary>
    /// Takes no arguments, so handlers must read IsPartOfLineRenderPath from the node themselves.
    /// </summary>
    public delegate void OnNodeToRenderPathEvent();

    /// <summary>
    /// A route node exposes its transform, its settings and whether it belongs to the rendered line
    /// path.
    /// </summary>
    public interface INodeType {
        Transform Transform { get; }

        bool IsPartOfLineRenderPath { get; }

        /// <summary>
        /// Event notification of a node change to be part of line renderer path
        /// </summary>
        event OnNodeToRenderPathEvent OnNodeToRendererPathEvent;

        Settings Settings {
            get; set;
        }
    }
}
