namespace TellaDor.Services
{
    /// <summary>
    /// The editor's global service: holds the exercise template being edited.
    /// </summary>
    public interface ITrainingManagerEditorGlobalService : IService
    {
        ExerciseTemplate Template { get; set; }
    }
}
