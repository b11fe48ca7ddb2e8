namespace TellaDor.Services
{
    /// <summary>
    /// Creates scene objects for the services.
    /// </summary>
    public interface IGameObjectCreationService
    {
    }
}
