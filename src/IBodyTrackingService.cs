namespace TellaDor.Services
{
    /// <summary>
    /// The rider's body as seen by the tracking app.
    /// </summary>
    public interface IBodyTrackingService : IBodytrackingExposedData
    {
        bool IsReceivingData();
        bool BodyFound();
        bool BodyOnBike();
        bool IsRunning();
        float GetNormalizedBodyDelta();
    }
}
