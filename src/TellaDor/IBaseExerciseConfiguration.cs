/*
 * Base exercise configuration: settable id, title, description, integer exercise time, Param
 * array, scenery name and linked TmExercise; IExerciseConfiguration extends it with a template.
 */
using TellaDor.EventLog;
using TellaDor.Configuration;
using EventID = TrainingManager.EventID;
using TrainingManager;

namespace TellaDor {
    public interface IBaseExerciseConfiguration {

        string Id { get; set; }
        string Title { get; set; }
        string Description { get; set; }
        int ExerciseTime { get; set; }
        Param[] Parameters { get; set; }
        string Scenery { get; set; }
        TmExercise TrainingManagerExercise { get; set; }
    }
}
