/*
 * Checks the scene audio service as a whole. Once loading completes, it creates the vehicle's
 * audio pieces from resources and registers and starts the audio managers. Once the exercise ends,
 * it stops all sound and the managers post nothing more. The tests also cover an empty bank name,
 * managers registered early through their own subscription or late while the service is ready, and
 * a second service instance failing to initialize.
 */
using TellaDor.Services;
using TellaDor.Services.Audio;
using TellaDor.Services.Audio.Managers;
using TellaDor.SimulationManager;
using UnityEngine;
using Xunit;

namespace Tests.Audio
{
    public class SceneAudioTests
    {
        [Fact]
        public void LoadComplete_CreatesVehicleSoundsAndRegistersAndInitialisesEveryManager()
        {
            // The piece is registered as a resource under its name; the service's copy then shows
            // up as the "EnginePiece(Clone)" child.
            var piece = new GameObject("EnginePiece");
            Host.AddResource("EnginePiece", piece);
            var scene = AudioScene.Build(managers: new[] { AudioScene.Prefab<BlinkersAudioManager>() }, pieces: new[] { piece });
            // Created outside the prefab list, so only the service's search of the scene can
            // register this manager; the belt chime below shows it was registered.
            new GameObject("Belt").AddComponent<BeltAudioManager>();
            Host.Step();
            var service = (SceneAudioService)scene.Get<ISceneAudioService>();

            Assert.True(service.IsServiceReady);
            Assert.True(AudioScene.HasChild(service, "EnginePiece(Clone)"));
            scene.Write(DataBusKey.WarningLights, true);
            Assert.True(AudioScene.Playing("Indicadores_On"));
            scene.Physics.data.Set(VehiclePhysics.Channel.Vehicle, VehiclePhysics.VehicleData.EngineWorking, 1);
            scene.SpeedKmh(10f);
            scene.Write(DataBusKey.Belt, false);
            Assert.True(AudioScene.Playing("Belt_On"));

            // Ending the exercise leaves the service not ready and nothing playing. Unfastening
            // the belt again afterwards keeps Posted at the 1 from before.
            scene.Get<Orchestrator>().EndExercise();
            Assert.False(service.IsServiceReady);
            Assert.Empty(AkSoundEngine.Playing);
            scene.Write(DataBusKey.Belt, true);
            scene.Write(DataBusKey.Belt, false);
            Assert.Equal(1, AudioScene.Posted("Belt_On"));
        }

        [Fact]
        public void LoadComplete_WithoutABank_CreatesNoAudioPieces()
        {
            var piece = new GameObject("EnginePiece");
            Host.AddResource("EnginePiece", piece);
            // An empty string is passed as the bank name: no piece is cloned, but the manager is
            // still created.
            var scene = AudioScene.Build("", managers: new[] { AudioScene.Prefab<BlinkersAudioManager>() }, pieces: new[] { piece });
            Host.Step();
            var service = (SceneAudioService)scene.Get<ISceneAudioService>();

            Assert.False(AudioScene.HasChild(service, "EnginePiece(Clone)"));
            Assert.NotNull(scene.Manager<BlinkersAudioManager>());
        }

        [Fact]
        public void Managers_RegisterDeferredUntilTheFlowOrAtOnceWhenReady()
        {
            var scene = AudioScene.Build();
            // Inactive, so only its own subscription to the flow (not the scene search) registers it.
            new GameObject("Early").AddComponent<BlinkersAudioManager>().gameObject.SetActive(false);
            Host.Step();
            scene.Write(DataBusKey.LeftBlinkerLights, true);
            Assert.Equal(1, AudioScene.Posted("Indicadores_On"));

            // Created after the service is ready and registered at once, as the Air_Brake after 31
            // seconds and a full handbrake press and release shows.
            var late = scene.Container.InstantiatePrefabForComponent<AirBrakeAudioManager>(AudioScene.Prefab<AirBrakeAudioManager>());
            AudioScene.Seconds(31f);
            Rewired.RewiredHost.SetAxis(0, late.handBrakeAxis, 1f);
            Host.Step();
            Rewired.RewiredHost.SetAxis(0, late.handBrakeAxis, 0f);
            Host.Step();
            Assert.Equal(1, AudioScene.Posted("Air_Brake"));
        }

        [Fact]
        public void InitializeInScene_OnASecondInstance_FailsWith19And1()
        {
            var scene = AudioScene.Build();
            Host.Step();
            var second = scene.Container.InstantiateComponent<SceneAudioService>(new GameObject("Second"));
            int code = 0, level = 0;
            // The failure handler captures only the code and level; sender and message are
            // ignored.
            second.OnServiceFailed += (s, c, l, m) => { code = c; level = l; };

            second.InitializeInScene(null);

            // InitializeInScene on the second instance reports failure code 19 at level 1 and
            // leaves that instance not ready.
            Assert.Equal((19, 1), (code, level));
            Assert.False(second.IsServiceReady);
        }
    }
}
