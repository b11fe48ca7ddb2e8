/*
 * Supplies control path and line renderer path transforms plus an enumerable of
 * FreeRouteNode.Settings.
 */
using System.Collections.Generic;

namespace RouteCreator {
    public interface ICustomArrayProvidable {
        UnityEngine.Transform[] ControlPath { get; }
        UnityEngine.Transform[] LineRendererPath { get; }
        IEnumerable<FreeRouteNode.Settings> NodeSettings { get; }
    }
}
