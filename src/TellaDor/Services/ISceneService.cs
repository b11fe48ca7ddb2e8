namespace TellaDor.Services
{
    /// <summary>
    /// A service that lives in an exercise scene; the orchestrator drives these calls.
    /// </summary>
    public interface ISceneService : IService
    {
        void InitializeInScene(IExerciseConfiguration exerciseConfiguration);
        void FinalizeInScene();
        void OnExerciseEndInScene();
    }
}
