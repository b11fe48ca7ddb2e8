/*
 * Readings telemetry can provide; TelemetryService maps each one to a data bus key or a vehicle
 * channel.
 */
namespace TellaDor.Services.Telemetry
{
    public enum TelemetryId
    {
        EngineRunning,
        IgnitionKey,
        PositionLights,
        DipLights,
        HighBeam,
        FrontFogLights,
        RearFogLights,
        BrakePedal,
        GasPedal,
        ClutchPedal,
        BrakeTrailer
    }
}
