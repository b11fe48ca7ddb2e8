namespace TellaDor.Services
{
    /// <summary>
    /// The editor's global service.
    /// </summary>
    public interface ITrainingManagerEditorGlobalService : IService
    {
    }
}
