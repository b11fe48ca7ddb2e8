/*
 * A plain value struct grouping time, cargo ratio, unloaded cargo, lost cargo and payload.
 */
using UnityEngine;
using TellaDor;

public struct LoadCycle
{
    public float TimeInSeconds;

    public float MaxCargoRatio;

    public float CargoUnloaded;

    public float LostCargo;

    public float MaxPayload;
}
