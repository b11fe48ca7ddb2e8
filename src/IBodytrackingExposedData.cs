namespace TellaDor.Services
{
    /// <summary>
    /// Raw tracking values exposed for display.
    /// </summary>
    public interface IBodytrackingExposedData
    {
        float GetRawBodyDelta();
        float GetScreenDelta();
    }
}
