namespace TellaDor.Services
{
    /// <summary>
    /// The scene service of the training-manager editor.
    /// </summary>
    public interface ITrainingManagerEditorSceneService : ISceneService
    {
    }
}
