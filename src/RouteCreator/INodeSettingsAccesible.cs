/*
 * Read-write access to a route node's id, owning route id, position and driving options such as
 * lights, backwards, forced speed, maximum speed, acceleration and brake intensity, plus a
 * read-only FreeRouteNode.Settings.
 */
using TellaDor;
using TellaDor.Model;
using UnityEngine;

namespace RouteCreator {
    public interface INodeSettingsAccesible {

        int Id { get; set; }
        int BelongingRouteId { get; set; }

        Vector3 NodePos { get; set; }

        bool Lights { get; set; }
        bool Backwards { get; set; }
        bool ForceVehicleSpeed { get; set; }
        float MaxSpeed { get; set; }
        float AccelerationInms2 { get; set; }
        float BrakeIntensity { get; set; }
        bool IsPasiveNode { get; set; }
        bool IsPartOfLineRenderPath { get; set; }

        FreeRouteNode.Settings GetSettings { get; }
    }
}
