using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps which vehicle lights are on; ready once initialised.
/// </summary>
public class VehicleLightsController : MonoBehaviour, IVehicleLightsController
{
    public enum LightID
    {
        Position,
        DipBeam,
        HighBeam,
        LeftBlinker,
        RightBlinker,
        Brake,
        Reverse,
        Fog
    }

    private readonly HashSet<LightID> lightsOn = new HashSet<LightID>();

    public bool IsReady { get; private set; }
    public event Action OnReady;

    public void Initialize()
    {
        IsReady = true;
        OnReady?.Invoke();
    }

    public bool GetLightStatus(LightID lightID)
    {
        return lightsOn.Contains(lightID);
    }

    public void SetLightEnabled(LightID lightID, bool IsEnabled)
    {
        if (IsEnabled)
        {
            lightsOn.Add(lightID);
        }
        else
        {
            lightsOn.Remove(lightID);
        }
    }
}
