using TellaDor.Services;

/// <summary>
/// A statistic that counts events on its bus key.
/// </summary>
public abstract class StatistCounter : Statist
{
    protected int counter;

    public StatistCounter(string header, DataBusKey key) : base(header, key) { }

    public override object GetResponse()
    {
        return counter;
    }
}
