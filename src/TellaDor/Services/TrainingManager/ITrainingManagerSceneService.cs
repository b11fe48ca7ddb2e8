namespace TellaDor.Services
{
    /// <summary>
    /// The scene side of a running training-manager exercise.
    /// </summary>
    public interface ITrainingManagerSceneService : ISceneService
    {
    }
}
