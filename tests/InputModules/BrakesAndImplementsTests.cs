/*
 * Tests for input modules that turn axes and buttons into vehicle physics inputs or implement
 * component values, each run through Rig. The tests set raw axes and buttons by id, step the
 * physics, and read the input channel back on the 0–10000 scale or from component fields.
 */
using UnityEngine;
using VehicleDynamics;
using VehicleDynamics.Input;
using VehiclePhysics;
using Xunit;

namespace Tests.InputModules
{
    public class BrakesAndImplementsTests
    {
        [Fact]
        public void MotorcycleBrakeAxesReachBrakeAndHandbrakeEachPhysicsStep()
        {
            // Axis 231 drives Brake and axis 232 drives Handbrake. The value seen after a step is
            // the one set before the previous step: 0.25 shows as 2500, and 1 shows as 10000 one
            // step later.
            var r = Rig.Build(new MotorcycleBrakesInput());
            r.Add<MotorcycleBrakesComponent>();
            Rig.Axis(231, 0.25f);
            Rig.Axis(232, 0.5f);
            // The fixed step is changed for this test and restored to 0.02 in finally, so later
            // tests keep the usual step.
            Time.fixedDeltaTime = 0.04f;
            try
            {
                Rig.Step(2);
                Rig.Axis(231, 1f);
                Rig.Step();
                Assert.Equal(2500, r.In(InputData.Brake));
                Rig.Step();
                Assert.Equal(10000, r.In(InputData.Brake));
                Assert.Equal(5000, r.In(InputData.Handbrake));
            }
            finally
            {
                Time.fixedDeltaTime = 0.02f;
            }
        }

        [Fact]
        public void MachineryHoldsFullBrakeAndHandbrakeOnlyWhenSlowWithThrottleReleasedOrInNeutral()
        {
            var r = Rig.Build(new MachineryBrakesInput());
            r.Add<VehicleInputComponent>();
            r.Add<VehicleRigidbodyComponent>();
            r.Add<GearboxComponent>();
            r.physics.data.Set(Channel.Input, InputData.AutomaticGear, (int)Gearbox.AutomaticGear.D);
            // Each case sets axis 228, the throttle scaled to 0–10000, and the speed, then checks
            // Brake and Handbrake after one step.
            void Case(float pedal, float throttle, float speed, int brake, int handbrake)
            {
                Rig.Axis(228, pedal);
                r.physics.data.Set(Channel.Input, InputData.Throttle, (int)(throttle * 10000));
                r.physics.speed = speed;
                Rig.Step();
                Assert.Equal(brake, r.In(InputData.Brake));
                Assert.Equal(handbrake, r.In(InputData.Handbrake));
            }
            // A slow vehicle with the throttle almost released in D gets full brake and handbrake,
            // whatever the small pedal value.
            Case(0.05f, 0.05f, 0.5f, 10000, 10000);
            Case(0.3f, 0f, 0f, 3000, 0);
            Case(0f, 0.5f, 0.5f, 0, 0);
            Case(0f, 0f, 1f, 0, 0);
            r.physics.data.Set(Channel.Input, InputData.AutomaticGear, (int)Gearbox.AutomaticGear.N);
            // In N a slow vehicle is held even with throttle at 0.5, the same inputs that held
            // nothing in D.
            Case(0f, 0.5f, 0.5f, 10000, 10000);
        }

        [Fact]
        public void HaulerBrakesHoldOnParkingOrLoadDumpAndBrakeWithTheStrongerPedal()
        {
            // Rig.Set assigns serviceBrakeID by name, so axis 497 becomes the service brake.
            var r = Rig.Build(Rig.Set(new RigidFrameHaulerBrakesInput(), "serviceBrakeID", 497));
            r.Add<RigidFrameHaulerBrakesComponent>();
            Rig.Axis(497, 0.2f);
            Rig.Axis(499, 0.6f);
            Rig.Button(498, true);
            Rig.Step();
            // The brake takes the larger of 0.2 and 0.6, giving 6000, and button 498 holds the
            // handbrake fully.
            Assert.Equal(6000, r.In(InputData.Brake));
            Assert.Equal(10000, r.In(InputData.Handbrake));
            Rig.Button(498, false);
            Rig.Axis(499, 0f);
            Rig.Step();
            Assert.Equal(2000, r.In(InputData.Brake));
            Assert.Equal(0, r.In(InputData.Handbrake));

            // A single axis 499 feeds both the service and retarder brakes, and button 29 holds
            // the handbrake.
            r = Rig.Build(Rig.Set(new IxberiaBrakesInput(), "retarderAndServiceBrakeID", 499));
            var brakes = r.Add<RigidFrameHaulerBrakesComponent>();
            Rig.Axis(499, 0.4f);
            Rig.Button(29, true);
            Rig.Step();
            Assert.Equal(0.4f, brakes.ServiceBrake);
            Assert.Equal(0.4f, brakes.RetarderBrake);
            Assert.Equal(10000, r.In(InputData.Handbrake));
        }

        [Fact]
        public void BladeAndRipperFollowTheirAxesAndAreZeroedWhileBlocked()
        {
            var r = Rig.Build(new MachineryBladeInput(), new RipperInput(), new ManeuverInput());
            var blade = r.Add<MachineryBladeComponent>();
            var ripper = r.Add<RipperComponent>();
            var maneuver = r.Add<ManeuverComponent>();
            Rig.Axis(294, 0.5f);
            Rig.Axis(295, -0.25f);
            Rig.Axis(292, 0.75f);
            Rig.Axis(293, -1f);
            Rig.Axis(235, -0.3f);
            Rig.Step();
            Assert.Equal((0.5f, -0.25f), (blade.LiftInput, blade.TiltInput));
            Assert.Equal((0.75f, -1f, false), (ripper.LiftInput, ripper.TiltInput, ripper.InputsBlocked));
            Assert.Equal(-0.3f, maneuver.Input);

            // While button 539 is held, the blade and ripper inputs read 0, and the ripper reports
            // that its inputs are blocked.
            Rig.Button(539, true);
            Rig.Step();
            Assert.Equal((0f, 0f), (blade.LiftInput, blade.TiltInput));
            Assert.Equal((0f, 0f, true), (ripper.LiftInput, ripper.TiltInput, ripper.InputsBlocked));
        }
    }
}
