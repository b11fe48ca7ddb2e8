namespace TellaDor.EventLog
{
    /// <summary>
    /// An event entry of the exercise history.
    /// </summary>
    public class EventHistory
    {
    }
}
