using System;
using TellaDor.Services.Network;

namespace TellaDor.Services.TrainingManager
{
    /// <summary>
    /// Binds the training-manager services: the global service that loads exercises, the network
    /// message service and, in the editor scene (editorScene set), the editor scene service with its
    /// managers, camera, spawn points, input map, runtime menu and add-item panel; without an editor
    /// the scene service is the instructor station's.
    /// </summary>
    public class TrainingManagerInstaller : JALTALORMonoInstaller
    {
        public TrainingManagerEditorSceneService editorScene;

        public override void InstallBindings()
        {
            Container.Bind(typeof(INetworkMessageService), typeof(IDisposable)).To<NetworkMessageService>().AsSingle();
            Container.Bind(typeof(ITrainingManagerGlobalService), typeof(IGlobalService)).To<TrainingManagerGlobalService>().AsSingle();

            if (editorScene == null)
            {
                Container.Bind(typeof(ITrainingManagerSceneService), typeof(ISceneService)).To<PITrainingManagerSceneService>().AsSingle();
                return;
            }

            Container.Bind(typeof(ITrainingManagerEditorSceneService), typeof(ISceneService)).FromInstance(editorScene);
            Container.Bind<ITrainingManagerEditorGlobalService>().To<TrainingManagerEditorGlobalService>().AsSingle();
            Container.Bind<IAWSCameraService>().To<TrainingManagerEditorCameraService>().AsSingle();
            Container.Bind<ISpawnPointService>().To<SpawnPointService>().AsSingle();
            Container.Bind<IInputMapService>().To<InputMapService>().AsSingle();
            Container.Bind<IRegistryService>().To<RegistryService>().AsSingle();
            Container.Bind<IGameObjectCreationService>().To<GameObjectCreationService>().AsSingle();
            Container.Bind<TMInputToEntitiesManager>().AsSingle();
            Container.Bind<TrainingManagerEditorFreeRouteManager>().AsSingle();
            Container.Bind<TrainingManagerEditorCircuitLinesManager>().AsSingle();
            Container.Bind<TMRuntimeMenu>().FromComponentInHierarchy().AsSingle();
            Container.Bind<AddItemController>().FromComponentInHierarchy().AsSingle();
        }
    }
}
