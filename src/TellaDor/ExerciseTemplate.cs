/*
 * Holds a training-manager exercise's name, texts, scenery and time; TrainingManagerExercise
 * starts as a new TmExercise, never null.
 */
using TrainingManager;

namespace TellaDor {
    public class ExerciseTemplate : IExerciseTemplate {
        public string Name { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Scenery { get; set; }
        public int ExerciseTime { get; set; }
        public TmExercise TrainingManagerExercise { get; set; } = new TmExercise();
    }
}
