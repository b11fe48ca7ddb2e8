namespace TellaDor.Services
{
    /// <summary>
    /// One value written on the data bus under its key.
    /// </summary>
    public class DataBusObject
    {
        public DataBusKey Id { get; }
        public object Value { get; }

        public DataBusObject(DataBusKey id, object value)
        {
            Id = id;
            Value = value;
        }
    }
}
