using TellaDor.Services;

public class StatistActiveCounter : StatistCounter
{
    protected bool Value;
    protected bool OldValue;

    public StatistActiveCounter(string header, DataBusKey key) : base(header, key) { }

    /// <summary>
    /// Counts rising edges of a value above zero: the sequence 0, 2, 3, 0, 1 gives 2. The boxed
    /// value must be a float or the cast throws.
    /// </summary>
    protected override void OnChangedValue(DataBusObject obj)
    {
        Value = (float)obj.Value > 0 ? true : false;
        if (OldValue != Value && Value)
        {
            counter++;
        }
        OldValue = Value;
    }

    /// <summary>
    /// Feeding 0 closes an active period without counting, so a later rise counts again.
    /// </summary>
    public override void OnFinalValue()
    {
        OnChangedValue(new DataBusObject(_key, 0f));
    }
}
