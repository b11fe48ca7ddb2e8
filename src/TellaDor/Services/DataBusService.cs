/*
 * Stores the latest value for each key and dispatches handlers for each key. Write replaces the
 * stored object and notifies write subscribers every time. It notifies change subscribers only
 * when the value differs. Handlers are kept as multicast delegates in two dictionaries, which the
 * Add and Remove helpers combine and split.
 */
using System;
using System.Collections.Generic;

namespace TellaDor.Services
{
    public class DataBusService : IDataBusService
    {
        private readonly Dictionary<DataBusKey, DataBusObject> _values = new Dictionary<DataBusKey, DataBusObject>();
        private readonly Dictionary<DataBusKey, Action<DataBusObject>> _onChange = new Dictionary<DataBusKey, Action<DataBusObject>>();
        private readonly Dictionary<DataBusKey, Action<DataBusObject>> _onWrite = new Dictionary<DataBusKey, Action<DataBusObject>>();

        public bool IsServiceReady { get; private set; }
        public event ServiceReady OnServiceReady;

        public void GlobalInitialization()
        {
            IsServiceReady = true;
            OnServiceReady?.Invoke(this);
        }

        public void Write(DataBusKey key, object value)
        {
            // A first write for a key always counts as a change. After that, object.Equals
            // compares the values: a boxed true written again is no change, but two distinct
            // objects with reference equality are.
            bool changed = !_values.TryGetValue(key, out DataBusObject old) || !Equals(old.Value, value);
            DataBusObject data = new DataBusObject(key, value);
            // Stored before any handler runs, so a handler that reads this key already sees the
            // new value.
            _values[key] = data;
            if (_onWrite.TryGetValue(key, out Action<DataBusObject> onWrite) && onWrite != null)
            {
                onWrite(data);
            }
            if (changed && _onChange.TryGetValue(key, out Action<DataBusObject> onChange) && onChange != null)
            {
                onChange(data);
            }
        }

        public bool TryRead(DataBusKey key, out DataBusObject value)
        {
            return _values.TryGetValue(key, out value);
        }

        public bool TryRead(string key, out DataBusObject value)
        {
            return TryRead(new DataBusKey(key), out value);
        }

        public void SubscribeOnChangeValue(DataBusKey key, Action<DataBusObject> handler)
        {
            Add(_onChange, key, handler);
        }

        public void UnsubscribeOnChangeValue(DataBusKey key, Action<DataBusObject> handler)
        {
            Remove(_onChange, key, handler);
        }

        public void SubscribeOnWriteValue(DataBusKey key, Action<DataBusObject> handler)
        {
            Add(_onWrite, key, handler);
        }

        public void UnsubscribeOnWriteValue(DataBusKey key, Action<DataBusObject> handler)
        {
            Remove(_onWrite, key, handler);
        }

        private static void Add(Dictionary<DataBusKey, Action<DataBusObject>> handlers, DataBusKey key, Action<DataBusObject> handler)
        {
            handlers.TryGetValue(key, out Action<DataBusObject> current);
            // Combining with a null current yields just the handler, so the first subscription
            // creates the entry.
            handlers[key] = current + handler;
        }

        private static void Remove(Dictionary<DataBusKey, Action<DataBusObject>> handlers, DataBusKey key, Action<DataBusObject> handler)
        {
            if (handlers.TryGetValue(key, out Action<DataBusObject> current))
            {
                // Removing the last handler leaves null in the dictionary, which Write checks
                // before invoking. Removing a handler that was never added leaves the delegate
                // unchanged.
                handlers[key] = current - handler;
            }
        }
    }
}
