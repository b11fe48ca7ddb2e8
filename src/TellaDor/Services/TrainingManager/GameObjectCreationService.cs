namespace TellaDor.Services
{
    /// <summary>
    /// The object creation of the editor scene; the editor places its items through its item
    /// creator.
    /// </summary>
    public class GameObjectCreationService : IGameObjectCreationService
    {
    }
}
