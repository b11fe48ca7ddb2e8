/*
 * Orchestrator event IDs; the single member is fixed at 999.
 */
using TrainingManager;
using UnityEngine;

namespace TellaDor.EventLog
{
    public enum OrchestratorEventID
    {
        INITIAL_EVENT = 999,
    }
}
