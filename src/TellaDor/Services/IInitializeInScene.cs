namespace TellaDor.Services
{
    /// <summary>
    /// An object initialised by the orchestrator once the scene services are up.
    /// </summary>
    public interface IInitializeInScene
    {
        void InitializeInScene();
    }
}
