/*
 * Adds a settable IExerciseTemplate to the base exercise configuration fields.
 */
using TellaDor.EventLog;
using TellaDor.Configuration;
using EventID = TrainingManager.EventID;
using TrainingManager;

namespace TellaDor {
    public interface IExerciseConfiguration : IBaseExerciseConfiguration {
        IExerciseTemplate ExerciseTemplate { get; set; }
    }
}
