using System;

namespace TellaDor.Services.Telemetry
{
    /// <summary>
    /// Telemetry of the scene being watched, with the pause and play of its graphs.
    /// </summary>
    public interface IGlobalTelemetryService
    {
        event Action OnSceneTelemetryServiceReady;
        event Action OnSceneTelemetryServiceNoReady;
        event Action OnPauseGraph;
        event Action OnPlayGraph;

        bool TelemetryPaused();
        bool AmSubscribedToService();
        bool TryGetValue(TelemetryId id, out float value);
    }
}
