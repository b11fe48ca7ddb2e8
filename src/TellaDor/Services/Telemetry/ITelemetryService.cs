namespace TellaDor.Services.Telemetry
{
    /// <summary>
    /// Telemetry readings of the simulated vehicle, all as floats.
    /// </summary>
    public interface ITelemetryService : IService
    {
        bool ExistsTelemetryInfo();
        bool TryGetValue(TelemetryId id, out float value);
    }
}
