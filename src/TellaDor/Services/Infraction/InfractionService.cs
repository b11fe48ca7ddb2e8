/*
 * Keeps one multicast handler that CommitInfraction invokes with a fresh event for each
 * infraction. InitializeInScene marks the service ready and raises OnServiceReady. FinalizeInScene
 * clears readiness and drops every subscriber.
 */
using System;

namespace TellaDor.Services.Infraction
{
    /// <summary>
    /// Tells its subscribers of every infraction committed in the exercise; ready once the scene
    /// has initialised it.
    /// </summary>
    public class InfractionService : IInfractionService, ISceneService
    {
        private Action<InfractionEventData> _anyInfraction;

        public bool IsServiceReady { get; private set; }
        public event ServiceReady OnServiceReady;

        public void InitializeInScene(IExerciseConfiguration exerciseConfiguration)
        {
            IsServiceReady = true;
            OnServiceReady?.Invoke(this);
        }

        public void FinalizeInScene()
        {
            IsServiceReady = false;
            // Subscriptions do not survive finalization; handlers must subscribe again after the
            // next InitializeInScene.
            _anyInfraction = null;
        }

        public void OnExerciseEndInScene()
        {
        }

        public void SubscribeAnyInfraction(Action<InfractionEventData> handler)
        {
            _anyInfraction += handler;
        }

        public void UnsubscribeAnyInfraction(Action<InfractionEventData> handler)
        {
            _anyInfraction -= handler;
        }

        public void CommitInfraction(InfractionId id)
        {
            // With no subscribers, the null-conditional call does nothing and no event object is
            // built.
            _anyInfraction?.Invoke(new InfractionEventData(id));
        }
    }
}
