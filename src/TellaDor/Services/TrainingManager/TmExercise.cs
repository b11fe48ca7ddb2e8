using System.Collections.Generic;

namespace TrainingManager
{
    /// <summary>
    /// The training-manager part of an exercise template: its goals, options and placed items.
    /// </summary>
    public class TmExercise
    {
        public List<TMGoal> Goals { get; set; } = new List<TMGoal>();
        public Options Options { get; set; } = new Options();
        public List<TMItem> Items { get; set; } = new List<TMItem>();
    }
}
