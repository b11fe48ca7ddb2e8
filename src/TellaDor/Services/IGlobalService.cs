namespace TellaDor.Services
{
    /// <summary>
    /// A service of the whole program, started once by the orchestrator before the scene services.
    /// </summary>
    public interface IGlobalService : IService
    {
        void GlobalInitialization();
    }
}
