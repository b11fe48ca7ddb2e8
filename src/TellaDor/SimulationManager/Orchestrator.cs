using System;
using System.Collections.Generic;
using TellaDor.Services;
using Zenject;

namespace TellaDor.SimulationManager
{
    /// <summary>
    /// Runs the scene flow: initialises the scene services, then the objects waiting for the
    /// scene, then reports the load complete. At the exercise end the services are told so.
    /// The program starts it as the scene context initialises: the global services first, then
    /// the scene services bound in the container, in binding order.
    /// </summary>
    public class Orchestrator : IOrchestrator, IInitializable
    {
        [Inject] private DiContainer _container = default;

        private readonly List<IInitializeInScene> _waiting = new List<IInitializeInScene>();
        private readonly List<ISceneService> _services = new List<ISceneService>();

        public bool OrchestratorReady { get; private set; }
        public event Action OnLoadComplete;

        public void SubscribeInitializeInScene(IInitializeInScene subscriber)
        {
            if (OrchestratorReady)
            {
                subscriber.InitializeInScene();
            }
            else if (!_waiting.Contains(subscriber))
            {
                _waiting.Add(subscriber);
            }
        }

        public void Initialize()
        {
            // Resolved here, not injected: the services themselves are injected with the orchestrator.
            foreach (IGlobalService service in _container.ResolveAll<IGlobalService>())
            {
                service.GlobalInitialization();
            }
            IExerciseConfiguration exerciseConfiguration = _container.TryResolve<IContextService>()?.CurrentExerciseConfiguration;
            _services.AddRange(_container.ResolveAll<ISceneService>());
            foreach (ISceneService service in _services)
            {
                service.InitializeInScene(exerciseConfiguration);
            }

            OrchestratorReady = true;
            IInitializeInScene[] waiting = _waiting.ToArray();
            _waiting.Clear();
            foreach (IInitializeInScene subscriber in waiting)
            {
                subscriber.InitializeInScene();
            }

            OnLoadComplete?.Invoke();
        }

        public void EndExercise()
        {
            foreach (ISceneService service in _services)
            {
                service.OnExerciseEndInScene();
            }
        }

        public void FinalizeScene()
        {
            foreach (ISceneService service in _services)
            {
                service.FinalizeInScene();
            }
            _services.Clear();
            OrchestratorReady = false;
        }
    }
}
