namespace TellaDor {
    /// <summary>
    /// A training-manager exercise as stored in a .tm file.
    /// </summary>
    public interface IExerciseTemplate {
    }
}
