namespace TrainingManager
{
    /// <summary>
    /// The exercise's options as stored in its .tm file.
    /// </summary>
    public class Options
    {
    }
}
