/*
 * Settable id, owning line id, position and render-path flag of a circuit line node.
 */
using TellaDor;
using TellaDor.Model;
using UnityEngine;

namespace RouteCreator {
    public interface ICircuitLineSettings {
        int Id { get; set; }
        int BelongingLineId { get; set; }
        Vector3 Nodepos { get; set; }
        bool IsPartOfLineRenderPath { get; set; }

    }
}
