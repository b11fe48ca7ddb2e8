using System.Collections.Generic;
using MojoSharp.SmartObjects;
using TrainingManager;

namespace TellaDor.Services
{
    /// <summary>
    /// The scene side of a running training-manager exercise.
    /// </summary>
    public interface ITrainingManagerSceneService : ISceneService
    {
        SmartUserVehicle SmartUserVehicle { get; }
        SmartExercise SmartExercise { get; }
        TrainingManagerScenePrefabs Prefabs { get; }
        string ParsingErrors { get; set; }
        event System.Action OnExerciseEnded;
        Dictionary<string, string> GetReportVariables();
        void EndExercise();
        void Reboot();
        void AddSmartObject(SmartObject smartGo);
        void DeclareObjective(TMGoal goal);
        Objective GetObjective(TMGoal goal);
        string GetExerciseFolder();
        string VideoPathRoot();
        string GifPathRoot();
        string AudioPathRoot();
        void PlayAudioClip(string id);
        void LoadAudioClip(string id, string path);
        void StopAudioClip();
        void SetReportVariable(string key, string value);
        string GetReportVariable(string key);
        void RemoveReportVariable(string key);
        T GetStep<T>() where T : BaseTrainingManagerStep;
    }
}
