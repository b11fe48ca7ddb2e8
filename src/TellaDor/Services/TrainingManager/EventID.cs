namespace TrainingManager
{
    /// <summary>
    /// Identifiers of the events a training-manager exercise can log.
    /// </summary>
    public enum EventID
    {
    }
}
