namespace TellaDor.Services
{
    /// <summary>
    /// A simulator service: reports by events when it is ready or has failed to start.
    /// </summary>
    public interface IService
    {
        string ServiceName { get; }
        bool IsServiceReady { get; }
        event ServiceReady OnServiceReady;
        event ServiceInitializationFailed OnServiceFailed;
    }
}
