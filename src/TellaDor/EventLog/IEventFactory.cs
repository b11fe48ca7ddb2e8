/*
 * Event source that raises OnEvent with an EventHistoryLog and exposes Init and Dispose methods.
 */
using TrainingManager;
using UnityEngine;
using System;

namespace TellaDor.EventLog
{
    #region INTERFAZ

    public interface IEventFactory
    {
        event Action<EventHistoryLog> OnEvent;
        void Init();
        void Dispose();
    }

    #endregion INTERFAZ
}
