namespace TellaDor.EventLog
{
    /// <summary>
    /// One logged event, raised by an IEventFactory.
    /// </summary>
    public class EventHistoryLog
    {
    }
}
