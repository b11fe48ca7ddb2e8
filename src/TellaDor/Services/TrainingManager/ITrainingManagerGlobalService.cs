/*
 * The global exercise service contract: loading an exercise template from a path, reading its
 * goals and options, and toggling objective display.
 */
using System.Collections.Generic;
using TrainingManager;

namespace TellaDor.Services
{
    public interface ITrainingManagerGlobalService : IGlobalService
    {
        IExerciseTemplate LoadExercise(string path);
        List<TMGoal> GetObjectives();
        void SelectTMFile();
        bool GetDisplayObjectives();
        void SetDisplayObjectives(bool display);
        Options GetOptions();
    }
}
