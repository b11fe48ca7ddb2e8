/*
 * Supplies control path and line renderer path transform arrays, both read-only.
 */
using TellaDor;
using TellaDor.Model;
using UnityEngine;

namespace RouteCreator {
    public interface ICustomArrayProvidable1 {
        UnityEngine.Transform[] ControlPath { get; }
        UnityEngine.Transform[] LineRendererPath { get; }
    }
}
