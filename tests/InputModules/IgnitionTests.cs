/*
 * Exercises the ignition input modules on a Rig vehicle. Each test presses Rewired buttons or sets
 * axes, writes vehicle-channel values and runs frames with Rig.Step. It then reads the
 * controller's IsBlocked and Status, or the Key value left on the input channel. The motorbike
 * module takes its blockers from the serialized Blockers list that Motorbike fills, while the
 * motorcycle, scooter, military and excavator modules are built with no settings and keep their
 * own rules.
 */
using System.Linq;
using UnityEngine;
using VehicleDynamics;
using VehicleDynamics.Input;
using VehiclePhysics;
using VehiclePhysics.InputType;
using Xunit;
using B = VehicleDynamics.Input.IgnitionMotorbikeInput.Blocker;
using Cause = VehicleDynamics.ExcavatorIgnitionFailure.Cause;

namespace Tests.InputModules
{
    public class IgnitionTests
    {
        const int Key1 = 236, Key2 = 237, Kill = 233, Stand = 234, Rear = 232;

        /// <summary>
        /// Builds a motorbike whose IgnitionMotorbikeInput lists exactly the given blockers. Each
        /// one is wrapped in a BlockerItem and written to the private Blockers field, then gearbox,
        /// engine and ignition controller are added. With no arguments the list is empty.
        /// </summary>
        static (Rig, IgnitionControllerComponent) Motorbike(params B[] blockers)
        {
            var list = blockers.Select(b => new IgnitionMotorbikeInput.BlockerItem { blocker = b }).ToList();
            var r = Rig.Build(Rig.Set(new IgnitionMotorbikeInput(), "Blockers", list));
            r.Add<GearboxComponent>();
            r.Add<EngineComponent>();
            return (r, r.Add<IgnitionControllerComponent>());
        }

        [Fact]
        public void MotorbikeStartsWhenNoListedBlockerHolds()
        {
            // Every blocker is listed, so start needs all of them released: gear stays 0, Key1 and
            // the rear brake are held, and kill switch and kickstand stay unpressed.
            var (r, ignition) = Motorbike(B.GEAR, B.KEY, B.REARBRAKE, B.KILLSWITCH, B.KICKSTAND);
            Rig.Button(Key1, true);
            Rig.Button(Rear, true);
            Rig.Step();
            Assert.False(ignition.IsBlocked);
            Assert.Equal(IgnitionState.I, ignition.Status);
            Assert.Equal(IgnitionControllerComponent.KeyOn, r.In(InputData.Key));

            Rig.Button(Key2, true);
            Rig.Step();
            Assert.Equal(IgnitionState.II, ignition.Status);
            Assert.Equal(IgnitionControllerComponent.KeyStart, r.In(InputData.Key));
        }

        [Fact]
        public void MotorbikeEachListedBlockerBlocksButNotWhileTheEngineRuns()
        {
            var (r, ignition) = Motorbike(B.GEAR, B.KEY, B.REARBRAKE, B.KILLSWITCH, B.KICKSTAND);
            Rig.Button(Key1, true);
            Rig.Button(Rear, true);
            Rig.Step();
            // Each pair sets and then clears one listed blocker from the starting position: gear 1
            // against neutral 0, Key1 and the rear brake by release, kill switch and kickstand by
            // press. Every pair must block alone and unblock when cleared, so no state carries
            // into the next pair.
            var blockers = new (System.Action on, System.Action off)[]
            {
                (() => r.Vehicle(VehicleData.GearboxGear, 1), () => r.Vehicle(VehicleData.GearboxGear, 0)),
                (() => Rig.Button(Key1, false), () => Rig.Button(Key1, true)),
                (() => Rig.Button(Rear, false), () => Rig.Button(Rear, true)),
                (() => Rig.Button(Kill, true), () => Rig.Button(Kill, false)),
                (() => Rig.Button(Stand, true), () => Rig.Button(Stand, false)),
            };
            foreach (var (on, off) in blockers)
            {
                on();
                Rig.Step();
                Assert.True(ignition.IsBlocked);
                off();
                Rig.Step();
                Assert.False(ignition.IsBlocked);
            }

            // With the kill switch on, holding Key2 still leaves KeyOn on the input channel, so a
            // blocked ignition does not pass the start position through.
            Rig.Button(Kill, true);
            Rig.Button(Key2, true);
            Rig.Step();
            Assert.Equal(IgnitionControllerComponent.KeyOn, r.In(InputData.Key));
            // Blockers are ignored once the engine works, even with the kill switch still pressed.
            // Setting EngineStalled while EngineWorking stays 1 brings the block back, so a
            // stalled engine counts as not running.
            r.Vehicle(VehicleData.EngineWorking, 1);
            Rig.Step();
            Assert.False(ignition.IsBlocked);
            r.Vehicle(VehicleData.EngineStalled, 1);
            Rig.Step();
            Assert.True(ignition.IsBlocked);
        }

        [Fact]
        public void MotorbikeUnlistedBlockersAndAutomaticGearboxDoNotBlock()
        {
            var (r, ignition) = Motorbike(B.GEAR);
            // An automatic gearbox makes the GEAR blocker ignore gear 2, and kill switch and
            // kickstand are unlisted here, so none of them blocks.
            Rig.Set(r.root.GetComponent<GearboxComponent>(), "automatic", true);
            r.Vehicle(VehicleData.GearboxGear, 2);
            Rig.Button(Kill, true);
            Rig.Button(Stand, true);
            Rig.Step();
            Assert.False(ignition.IsBlocked);

            (r, ignition) = Motorbike();
            // Rig.Build ran again and reset the Rewired host, so Kill is pressed anew; with an
            // empty list neither gear 2 nor the kill switch blocks.
            r.Vehicle(VehicleData.GearboxGear, 2);
            Rig.Button(Kill, true);
            Rig.Step();
            Assert.False(ignition.IsBlocked);
        }

        [Fact]
        public void MotorcycleKillSwitchBlocksAndKickstandOnlyInGear()
        {
            // MotorcycleIgnitionInput needs no Blockers list; only a gearbox is added, with no
            // engine component.
            var r = Rig.Build(new MotorcycleIgnitionInput());
            r.Add<GearboxComponent>();
            var ignition = r.Add<IgnitionControllerComponent>();
            Rig.Button(Stand, true);
            Rig.Button(Key1, true);
            Rig.Step();
            // In gear 0 the pressed kickstand does not block, and Key1 alone reaches state I.
            Assert.False(ignition.IsBlocked);
            Assert.Equal(IgnitionState.I, ignition.Status);

            // Going into gear with the kickstand still pressed blocks; releasing the stand clears
            // it.
            r.Vehicle(VehicleData.GearboxGear, 1);
            Rig.Step();
            Assert.True(ignition.IsBlocked);

            Rig.Button(Stand, false);
            Rig.Step();
            Assert.False(ignition.IsBlocked);

            // The kill switch blocks even back in neutral, unlike the kickstand.
            Rig.Button(Kill, true);
            r.Vehicle(VehicleData.GearboxGear, 0);
            Rig.Step();
            Assert.True(ignition.IsBlocked);
        }

        [Fact]
        public void ScooterBlocksByKillSwitchKickstandAndReleasedRearBrakeUnlessKeyAtO()
        {
            // The scooter rig carries only the ignition controller, with no gearbox or engine.
            var r = Rig.Build(new ScooterIgnitionInput());
            var ignition = r.Add<IgnitionControllerComponent>();
            // At key state O nothing blocks, although the rear brake is released.
            Rig.Step();
            Assert.False(ignition.IsBlocked);
            Assert.Equal(IgnitionState.O, ignition.Status);

            Rig.Button(Key1, true);
            Rig.Step();
            // Key1 moves to I, where the released rear brake blocks until it is held.
            Assert.True(ignition.IsBlocked);

            Rig.Button(Rear, true);
            Rig.Step();
            Assert.False(ignition.IsBlocked);

            // Kill switch and kickstand are each checked alone with the rear brake held. A release
            // is only read at the next iteration's Step, together with the next press, and the
            // last release is never stepped.
            foreach (int blocker in new[] { Kill, Stand })
            {
                Rig.Button(blocker, true);
                Rig.Step();
                Assert.True(ignition.IsBlocked);
                Rig.Button(blocker, false);
            }
        }

        [Fact]
        public void MilitaryLmvPollsTgcAndIgnitionAndKeyFollowsItsButton()
        {
            // The LMV controller is driven by raw action ids. 480 alone leaves it blocked, 481
            // then reaches state I, and 482 puts KeyStart on the input channel.
            var r = Rig.Build(new MilitaryLMVIgnitionInput());
            var lmv = r.Add<MilitaryLMVIgnitionControllerComponent>();
            Rig.Button(480, true);
            Rig.Step();
            Assert.True(lmv.IsBlocked);

            Rig.Button(481, true);
            Rig.Step();
            Assert.Equal(IgnitionState.I, lmv.Status);
            Rig.Button(482, true);
            Rig.Step();
            Assert.Equal(IgnitionControllerComponent.KeyStart, r.In(InputData.Key));

            // Releasing 480 drops Status to O with no frame run in between.
            Rig.Button(480, false);
            Assert.Equal(IgnitionState.O, lmv.Status);
            // After the root is destroyed and a frame runs, pressing 480 again leaves Status at O:
            // the controller no longer reacts to the button.
            Object.Destroy(r.root);
            Rig.Step();
            Rig.Button(480, true);
            Assert.Equal(IgnitionState.O, lmv.Status);
        }

        [Fact]
        public void MilitaryRg31NeedsBothBatteriesAndKeyFollowsItsButton()
        {
            // With 491 and 482 held, and 480 pressed after the frame, the RG31 controller stays
            // blocked at O. Only when 490 is held as well does it unblock and reach II, the
            // earlier 482 press carrying over.
            var r = Rig.Build(new MilitaryRg31IgnitionInput());
            var rg = r.Add<MilitaryRG31IgnitionControllerComponent>();
            Rig.Button(491, true);
            Rig.Button(482, true);
            Rig.Step();
            Rig.Button(480, true);
            Assert.True(rg.IsBlocked);
            Assert.Equal(IgnitionState.O, rg.Status);

            Rig.Button(490, true);
            Rig.Step();
            Assert.False(rg.IsBlocked);
            Assert.Equal(IgnitionState.II, rg.Status);

            // As with the LMV, releasing 480 returns Status to O without a frame.
            Rig.Button(480, false);
            Assert.Equal(IgnitionState.O, rg.Status);
        }

        [Fact]
        public void ExcavatorIgnitionFailureCausesAreClearedWhileSkipHeld()
        {
            // The excavator failure tracks several causes at once, each queried separately and
            // some carrying a value.
            var r = Rig.Build(new IgnitionBlocketInput());
            var failure = r.Add<ExcavatorIgnitionFailure>();
            // Button 501 held by itself leaves UnlockedHydraulics inactive.
            Rig.Button(501, true);
            Rig.Step();
            Assert.False(failure.IsCauseActive(Cause.UnlockedHydraulics));

            Rig.Axis(492, 0.1f);
            Rig.Button(500, true);
            Rig.Axis(258, -0.2f);
            Rig.Step();
            // Axis 492 at 0.1, button 500 and axis 258 at -0.2 raise EnabledAccelerator,
            // EnabledAutoIdle and UnlockedHydraulics, even with 501 still held. The accelerator's
            // stored value matches the 0.1 given to axis 492.
            Assert.True(failure.IsCauseActive(Cause.EnabledAccelerator));
            Assert.Equal(0.1f, failure.GetValue(Cause.EnabledAccelerator));
            Assert.True(failure.IsCauseActive(Cause.EnabledAutoIdle));
            Assert.True(failure.IsCauseActive(Cause.UnlockedHydraulics));

            // Returning axis 258 to 0 and releasing 501 does not clear UnlockedHydraulics: the
            // cause stays active once raised.
            Rig.Axis(258, 0);
            Rig.Button(501, false);
            Rig.Step();
            Assert.True(failure.IsCauseActive(Cause.UnlockedHydraulics));

            // Holding 502 clears all three causes in one frame.
            Rig.Button(502, true);
            Rig.Step();
            Assert.False(failure.IsCauseActive(Cause.EnabledAccelerator) || failure.IsCauseActive(Cause.EnabledAutoIdle) || failure.IsCauseActive(Cause.UnlockedHydraulics));
        }
    }
}
