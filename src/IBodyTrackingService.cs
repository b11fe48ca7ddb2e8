namespace TellaDor.Services
{
    /// <summary>
    /// The rider's body as seen by the tracking app; a scene service started by the orchestrator.
    /// </summary>
    public interface IBodyTrackingService : IBodytrackingExposedData, ISceneService
    {
        bool IsReceivingData();
        bool BodyFound();
        bool BodyOnBike();
        bool IsRunning();
        float GetNormalizedBodyDelta();
    }
}
