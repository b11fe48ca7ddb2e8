namespace TrainingManager
{
    /// <summary>
    /// A goal of a training-manager exercise; its id names the locution shown for it.
    /// </summary>
    public class TMGoal
    {
        public string Id { get; set; }
    }
}
