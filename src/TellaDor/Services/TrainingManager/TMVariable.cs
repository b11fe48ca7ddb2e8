namespace TrainingManager
{
    /// <summary>
    /// A variable of a training-manager exercise, as reported in the exercise result.
    /// </summary>
    public class TMVariable
    {
    }
}
