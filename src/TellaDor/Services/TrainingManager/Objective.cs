namespace TrainingManager
{
    /// <summary>
    /// A goal declared as an objective of the running exercise.
    /// </summary>
    public class Objective
    {
    }
}
