using System;
using Zenject;

/// <summary> Interface that define methods required to know from Vehicle Lights. </summary>
public interface IVehicleLightsController: IInitializable
{
    /// <summary> Method to obtain the status of a Vehicle Light from another script</summary>
    /// <returns>Whether the specific Vehicle Light is on</returns>
    bool GetLightStatus (VehicleLightsController.LightID lightID);
    /// <summary>
    /// Switches a single light on or off by its identifier.
    /// </summary>
    void SetLightEnabled (VehicleLightsController.LightID lightID, bool IsEnabled);

    /// <summary>
    /// IsReady becomes true once lights are set up; subscribe to OnReady when it is still false.
    /// </summary>
    bool IsReady { get; }
    event Action OnReady;
}
