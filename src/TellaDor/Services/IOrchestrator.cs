using System;

namespace TellaDor.Services
{
    public interface IOrchestrator
    {
        /// <summary>
        /// True once the scene services have been initialised.
        /// </summary>
        bool OrchestratorReady { get; }

        /// <summary>
        /// Runs the subscriber's InitializeInScene at once when ready, otherwise when the scene is.
        /// </summary>
        void SubscribeInitializeInScene(IInitializeInScene subscriber);

        event Action OnLoadComplete;
    }
}
