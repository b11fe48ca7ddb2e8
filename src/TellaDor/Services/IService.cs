namespace TellaDor.Services
{
    /// <summary>
    /// A simulator service: reports by an event when it is ready.
    /// </summary>
    public interface IService
    {
        bool IsServiceReady { get; }
        event ServiceReady OnServiceReady;
    }
}
