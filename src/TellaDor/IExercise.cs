/*
 * Exercise identity with settable id, title and description, plus a read-only
 * ExerciseGameObjectFsmName.
 */
using TellaDor.EventLog;
using TellaDor.Configuration;
using EventID = TrainingManager.EventID;

namespace TellaDor {
    public interface IExercise {
        string Id { get; set; }
        string Title { get; set; }
        string Description { get; set; }
        string ExerciseGameObjectFsmName { get; }
    }
}
