/*
 * Drives single audio managers through scripted input and checks which sound events they post.
 * Each test builds an AudioScene holding the manager under test and lets one frame run so it can
 * start. It then changes input through controller axes, data-bus writes, the infraction service or
 * vehicle components, and moves time with AudioScene.Seconds or Host.Step. Results are read as
 * AudioScene.Posted, the number of posts of an event so far, and AudioScene.Playing, whether it is
 * sounding now. Comparing counts between steps shows where a manager posts again and where it
 * holds back: hysteresis, shared on/off sounds, delays and cooldowns.
 */
using TellaDor.Services;
using TellaDor.Services.Audio.Managers;
using TellaDor.Services.Infraction;
using UnityEngine;
using VehicleDynamics;
using VehiclePhysics.Specialized;
using Xunit;

namespace Tests.Audio
{
    public class ManagerTests
    {
        /// <summary>
        /// Builds a scene with only T's prefab as manager and runs one frame before returning, so
        /// the manager has started before a test writes any input.
        /// </summary>
        private static AudioScene Start<T>() where T : Component
        {
            var scene = AudioScene.Build(managers: new[] { AudioScene.Prefab<T>() });
            Host.Step();
            return scene;
        }

        /// <summary>
        /// Sets the axis on player 0 and runs a frame, because the manager only sees a value when a
        /// frame samples it. Each call is one sample, so two calls in a row model a press and then
        /// a release.
        /// </summary>
        private static void Brake(int axis, float value)
        {
            Rewired.RewiredHost.SetAxis(0, axis, value);
            Host.Step();
        }

        [Fact]
        public void AirBrake_PlaysWhenTheLargerAxisPassesAboveThenBelow_AtMostOncePer30Seconds()
        {
            var scene = Start<AirBrakeAudioManager>();
            var manager = scene.Manager<AirBrakeAudioManager>();
            // Moves the clock past 30 seconds before the first press, so the cooldown in the test
            // name cannot hold back the first sound.
            AudioScene.Seconds(31f);

            Brake(manager.brakeAxis, 0.25f);
            // The brake peaked at 0.25, which does not count as passing above, so falling to 0.05
            // posts nothing.
            Brake(manager.brakeAxis, 0.05f);
            Assert.Equal(0, AudioScene.Posted("Air_Brake"));
            Brake(manager.brakeAxis, 0.2f);
            // The handbrake at 0.35 is the first value to pass above. On the next call the larger
            // axis is the brake's 0.2, which is not yet below, so nothing is posted.
            Brake(manager.handBrakeAxis, 0.35f);
            Brake(manager.handBrakeAxis, 0.15f);
            Assert.Equal(0, AudioScene.Posted("Air_Brake"));
            Brake(manager.brakeAxis, 0f);
            // With the brake at 0 the larger axis follows the handbrake: 0.15 is still not below,
            // but 0.05 is, and the single post follows. The upward trigger therefore lies between
            // 0.25 and 0.35, and the downward one between 0.05 and 0.15.
            Brake(manager.handBrakeAxis, 0.05f);
            Assert.Equal(1, AudioScene.Posted("Air_Brake"));

            // Cooldown check: full presses 20 and 28 seconds after the first sound post nothing,
            // while the press at 31 seconds posts the second.
            AudioScene.Seconds(20f);
            Brake(manager.brakeAxis, 0.5f);
            Brake(manager.brakeAxis, 0f);
            AudioScene.Seconds(8f);
            Brake(manager.brakeAxis, 0.5f);
            Brake(manager.brakeAxis, 0f);
            Assert.Equal(1, AudioScene.Posted("Air_Brake"));
            AudioScene.Seconds(3f);
            Brake(manager.brakeAxis, 0.5f);
            Brake(manager.brakeAxis, 0f);
            Assert.Equal(2, AudioScene.Posted("Air_Brake"));
        }

        [Fact]
        public void BeltAlarm_StartsThreeSecondsAfterABeltInfraction_StopsOnBeltOrKeyOff()
        {
            var scene = Start<AlarmAudioManager>();
            var infractions = scene.Get<InfractionService>();

            infractions.CommitInfraction(InfractionId.SecurityBelt);
            // Checked on both sides of the three-second delay: silent at 2.9 seconds, sounding
            // once 3.1 have passed.
            AudioScene.Seconds(2.9f);
            Assert.False(AudioScene.Playing("Belt_On"));
            AudioScene.Seconds(0.2f);
            Assert.True(AudioScene.Playing("Belt_On"));
            scene.Write(DataBusKey.Belt, true);
            Assert.False(AudioScene.Playing("Belt_On"));

            // Unbuckles first, so the next infraction starts from an unfastened belt, then lets
            // the delay pass again.
            scene.Write(DataBusKey.Belt, false);
            infractions.CommitInfraction(InfractionId.SecurityBelt);
            AudioScene.Seconds(3.1f);
            // Writing 0 to the ignition key leaves the alarm on; the -1 written next turns it off,
            // which is the key-off case of the test name.
            scene.Write(DataBusKey.IgnitionKey, 0);
            Assert.True(AudioScene.Playing("Belt_On"));
            scene.Write(DataBusKey.IgnitionKey, -1);
            Assert.False(AudioScene.Playing("Belt_On"));
        }

        [Fact]
        public void BeltAlarm_WithTheInfractionServiceNotReady_SubscribesWhenItBecomesReady()
        {
            var scene = AudioScene.Build();
            Host.Step();
            var infractions = scene.Get<InfractionService>();
            // Finalizes the infraction service before the manager exists, so the manager starts
            // while the service is not ready.
            infractions.FinalizeInScene();
            scene.Container.InstantiatePrefabForComponent<AlarmAudioManager>(AudioScene.Prefab<AlarmAudioManager>());

            // This infraction comes before the service is initialized again, and the silent check
            // below shows it starts no alarm.
            infractions.CommitInfraction(InfractionId.SecurityBelt);
            infractions.InitializeInScene(null);
            AudioScene.Seconds(3.1f);
            Assert.False(AudioScene.Playing("Belt_On"));
            // After initialization the manager has subscribed, so this infraction starts the alarm
            // once the delay passes.
            infractions.CommitInfraction(InfractionId.SecurityBelt);
            AudioScene.Seconds(3.1f);
            Assert.True(AudioScene.Playing("Belt_On"));
        }

        [Fact]
        public void BeltAlarm_BeltFastenedOrKeyOffDuringTheDelay_NeverStarts()
        {
            var scene = Start<AlarmAudioManager>();
            var infractions = scene.Get<InfractionService>();

            infractions.CommitInfraction(InfractionId.SecurityBelt);
            // The belt is fastened within the delay, and the pending alarm is dropped.
            scene.Write(DataBusKey.Belt, true);
            AudioScene.Seconds(3.1f);
            scene.Write(DataBusKey.Belt, false);
            infractions.CommitInfraction(InfractionId.SecurityBelt);
            scene.Write(DataBusKey.IgnitionKey, 0);
            // The key goes to 0 and then to -1 inside the second delay, which cancels that alarm
            // as well.
            scene.Write(DataBusKey.IgnitionKey, -1);
            AudioScene.Seconds(3.1f);
            // Posted counts posts rather than playing state, so 0 here shows the alarm did not
            // begin in either case, not merely that it was stopped.
            Assert.Equal(0, AudioScene.Posted("Belt_On"));
        }

        [Fact]
        public void AfterTheExerciseEnds_ManagersPlayNothing()
        {
            var scene = AudioScene.Build(managers: new[] { AudioScene.Prefab<AlarmAudioManager>(), AudioScene.Prefab<AirBrakeAudioManager>() });
            Host.Step();
            // Ends the exercise before any input. Afterwards, a direct PlayBrake call and a belt
            // infraction with its full delay post no event at all.
            scene.Get<TellaDor.SimulationManager.Orchestrator>().EndExercise();

            scene.Manager<AirBrakeAudioManager>().PlayBrake();
            scene.Get<InfractionService>().CommitInfraction(InfractionId.SecurityBelt);
            AudioScene.Seconds(3.1f);
            // Checks the sound engine's whole posted list, so no manager posted anything, not just
            // these two events.
            Assert.Empty(AkSoundEngine.Posted);
        }

        [Fact]
        public void BackhoeLoader_BeforeTheVehicleIsReady_WaitsForIt()
        {
            var scene = AudioScene.Build();
            Host.Step();
            var vehicles = scene.Get<IVehicleService>();
            // Finalizes the vehicle service, so the manager is created and runs a frame with no
            // vehicle ready.
            vehicles.FinalizeInScene();
            scene.Container.InstantiatePrefabForComponent<BackhoeLoaderAudioManager>(AudioScene.Prefab<BackhoeLoaderAudioManager>());
            Host.Step();
            vehicles.InitializeInScene(null);
            scene.Vehicle.GetComponent<IgnitionControllerComponent>().SetKeyStatus(IgnitionState.I);
            scene.Vehicle.GetComponent<StabilizersComponent>().stabilizersInput = 1f;
            // Two frames let the manager pick up the now-ready vehicle and then the moving
            // stabilizers. The empty error list also covers the frame it spent waiting.
            Host.Step(2);
            Assert.Empty(Host.errors);
            Assert.Equal(1, AudioScene.Posted("Stabilizer_On"));
        }

        [Fact]
        public void BackhoeLoader_StabilizersAndSideshiftShareOnAndOff_IgnitionOffEndsThem()
        {
            var scene = Start<BackhoeLoaderAudioManager>();
            var stabilizers = scene.Vehicle.GetComponent<StabilizersComponent>();
            var excavator = scene.Vehicle.GetComponent<ExcavatorControl>();
            var ignition = scene.Vehicle.GetComponent<IgnitionControllerComponent>();
            // The stabilizers move while the ignition is off, and no Stabilizer_On is posted.
            stabilizers.stabilizersInput = 1f;
            Host.Step();
            Assert.Equal(0, AudioScene.Posted("Stabilizer_On"));

            // With key state I, the stabilizers that are already moving start the sound within two
            // frames.
            ignition.SetKeyStatus(IgnitionState.I);
            Host.Step(2);
            Assert.Equal(1, AudioScene.Posted("Stabilizer_On"));
            // Sideshift starts while the stabilizers move, and then the stabilizers stop. At the
            // check, On has two posts and Off none, so stopping one of the two does not end the
            // shared sound.
            excavator.sideshiftInput = -0.5f;
            Host.Step();
            stabilizers.stabilizersInput = 0f;
            Host.Step();
            Assert.Equal(2, AudioScene.Posted("Stabilizer_On"));
            Assert.Equal(0, AudioScene.Posted("Stabilizer_Off"));
            // Off is posted only once the sideshift has also stopped.
            excavator.sideshiftInput = 0f;
            Host.Step(2);
            Assert.Equal(1, AudioScene.Posted("Stabilizer_Off"));

            // A negative input counts as movement: -1 posts the third On.
            stabilizers.stabilizersInput = -1f;
            Host.Step();
            // Blocking the ignition while the stabilizers still move posts the second Off.
            ignition.SetBlocked(true);
            Host.Step(2);
            Assert.Equal(3, AudioScene.Posted("Stabilizer_On"));
            Assert.Equal(2, AudioScene.Posted("Stabilizer_Off"));
        }

        [Fact]
        public void BeltChime_PlaysOnUnfastenedWithTheEngineWorkingAboveQuarterKmh_StopsOnAnyOtherWrite()
        {
            var scene = Start<BeltAudioManager>();
            // At 5 km/h an unfastened belt stays silent, because the engine is not yet marked as
            // working.
            scene.SpeedKmh(5f);
            scene.Write(DataBusKey.Belt, false);
            Assert.False(AudioScene.Playing("Belt_On"));

            // With the engine working, speed decides: 0.2 km/h stays silent and 0.3 plays, so the
            // quarter-km/h limit lies between them.
            scene.Physics.data.Set(VehiclePhysics.Channel.Vehicle, VehiclePhysics.VehicleData.EngineWorking, 1);
            scene.SpeedKmh(0.2f);
            scene.Write(DataBusKey.Belt, false);
            Assert.False(AudioScene.Playing("Belt_On"));
            scene.SpeedKmh(0.3f);
            scene.Write(DataBusKey.Belt, false);
            // A second unfastened write while the chime plays does not post again, so Posted stays
            // 1.
            scene.Write(DataBusKey.Belt, false);
            Assert.Equal(1, AudioScene.Posted("Belt_On"));
            Assert.True(AudioScene.Playing("Belt_On"));
            scene.Write(DataBusKey.Belt, true);
            Assert.False(AudioScene.Playing("Belt_On"));
        }

        [Fact]
        public void BladeDragging_FollowsMovementWithHysteresis()
        {
            var scene = AudioScene.Build(managers: new[] { AudioScene.Prefab<BladeDraggingAudioManager>() });
            // The blade trigger is placed under the vehicle before the first frame runs, so it is
            // already in place when the manager starts.
            var blade = new GameObject("Blade").AddComponent<BladeDraggingTrigger>();
            blade.transform.SetParent(scene.Vehicle.transform);
            Host.Step();

            // At 0.9 km/h dragging does not start the sound; a reversing speed of -1.5 does.
            scene.SpeedKmh(0.9f);
            blade.SetDragging(true);
            Host.Step();
            Assert.Equal(0, AudioScene.Posted("Snowplough_On"));
            scene.SpeedKmh(-1.5f);
            Host.Step();
            Assert.True(AudioScene.Playing("Snowplough_On"));
            // Hysteresis: slowing to 0.5 keeps the sound on, 0.1 stops it, and speeding back up to
            // 0.5 does not restart it. Stopping therefore lies between 0.1 and 0.5, and starting
            // lies above 0.9.
            scene.SpeedKmh(0.5f);
            Host.Step();
            Assert.Equal(0, AudioScene.Posted("Snowplough_Off"));
            scene.SpeedKmh(0.1f);
            Host.Step();
            Assert.Equal(1, AudioScene.Posted("Snowplough_Off"));
            scene.SpeedKmh(0.5f);
            Host.Step();
            Assert.Equal(1, AudioScene.Posted("Snowplough_On"));

            // At 2 km/h the sound is due again, so the second Off that follows comes from the
            // blade stopping dragging, not from speed.
            scene.SpeedKmh(2f);
            Host.Step();
            blade.SetDragging(false);
            Host.Step();
            Assert.Equal(2, AudioScene.Posted("Snowplough_Off"));
        }

        [Fact]
        public void Blinkers_ShareOnAndOff_OnlyTheFirstLightOnAndTheLastOffSound()
        {
            var scene = Start<BlinkersAudioManager>();

            scene.Write(DataBusKey.WarningLights, true);
            // Warning lights and the left blinker share one on/off pair. Turning the left on while
            // warnings are on adds no On, and turning warnings off while the left is on adds no
            // Off.
            scene.Write(DataBusKey.LeftBlinkerLights, true);
            scene.Write(DataBusKey.WarningLights, false);
            Assert.Equal(1, AudioScene.Posted("Indicadores_On"));
            Assert.Equal(0, AudioScene.Posted("Indicadores_Off"));
            // The last light going off posts the only Off; a new light afterwards posts a fresh
            // On.
            scene.Write(DataBusKey.LeftBlinkerLights, false);
            Assert.Equal(1, AudioScene.Posted("Indicadores_Off"));
            scene.Write(DataBusKey.RightBlinkerLights, true);
            Assert.Equal(2, AudioScene.Posted("Indicadores_On"));
        }
    }
}
