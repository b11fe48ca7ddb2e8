using System;

namespace TellaDor.Services
{
    /// <summary>
    /// Values of the vehicle and the exercise, by key. Change subscribers hear a write only when
    /// the value differs from the one stored; write subscribers hear every write.
    /// </summary>
    public interface IDataBusService : IService
    {
        void Write(DataBusKey key, object value);
        bool TryRead(DataBusKey key, out DataBusObject value);
        bool TryRead(string key, out DataBusObject value);
        void SubscribeOnChangeValue(DataBusKey key, Action<DataBusObject> handler);
        void UnsubscribeOnChangeValue(DataBusKey key, Action<DataBusObject> handler);
        void SubscribeOnWriteValue(DataBusKey key, Action<DataBusObject> handler);
        void UnsubscribeOnWriteValue(DataBusKey key, Action<DataBusObject> handler);
    }
}
