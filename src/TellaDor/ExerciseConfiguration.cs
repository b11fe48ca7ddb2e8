/*
 * Holds the running exercise's settings, copied once from an ExerciseTemplate when the object is
 * built: the template's Name becomes Id, and its title, description, time, scenery and
 * training-manager exercise are copied property by property. Parameters starts as an empty array
 * rather than null, and the constructor leaves it empty.
 */
using TellaDor.Configuration;
using TrainingManager;

namespace TellaDor {
    /// <summary>
    /// The running exercise's configuration, taken from the template it is built from.
    /// </summary>
    public class ExerciseConfiguration : IExerciseConfiguration {
        public string Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public int ExerciseTime { get; set; }
        public Param[] Parameters { get; set; } = new Param[0];
        public string Scenery { get; set; }
        public TmExercise TrainingManagerExercise { get; set; }
        public IExerciseTemplate ExerciseTemplate { get; set; }

        /// <summary>
        /// A null template fails at the first property read, after ExerciseTemplate has already
        /// been set.
        /// </summary>
        public ExerciseConfiguration(ExerciseTemplate template) {
            ExerciseTemplate = template;
            Id = template.Name;
            Title = template.Title;
            Description = template.Description;
            ExerciseTime = template.ExerciseTime;
            Scenery = template.Scenery;
            TrainingManagerExercise = template.TrainingManagerExercise;
        }
    }
}
