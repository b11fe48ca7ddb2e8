namespace TellaDor.EventLog
{
    /// <summary>
    /// An infraction entry of the exercise history.
    /// </summary>
    public class HistoryLog
    {
    }
}
