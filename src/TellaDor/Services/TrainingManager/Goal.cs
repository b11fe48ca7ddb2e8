namespace TrainingManager
{
    /// <summary>
    /// A goal's outcome as reported in the exercise result.
    /// </summary>
    public class Goal
    {
    }
}
