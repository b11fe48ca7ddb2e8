/*
 * Drives the motorbike scene that MotorbikeScene.Build assembles and checks each controller
 * through the handles it returns. The outputs checked are the vehicle's Input channel, the forces
 * recorded on the rigidbody, the values JALTALORBabel records, and Native's platform and rumble
 * fields. Inputs are set on Host or JALTALORBabel, then Host.Step runs frames so the controllers
 * read them. Track feeds the body tracking service over loopback UDP and blocks until its getters
 * show the packet, so the assertions after it see that sample. Speeds are normalised against 120
 * km/h, so 10 m/s gives 0.3 and 12 m/s gives 0.36; many expected values are traced from these.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using BabelSystem.LowLevel;
using SMB_Adv.Motorbike;
using UnityEngine;
using VehiclePhysics;
using Xunit;

namespace Tests.Motorbike
{
    public class MotorbikeTests
    {
        // The motorbike scene as the program builds it; each test listens on its own UDP port.
        static MotorbikeScene.Handles Scene(int port, bool babel = false, string scene = "test scene")
        {
            // Cleared before each build so the counters, signal values and status left by an
            // earlier test do not leak in; the StartCount of 1 expected later depends on this.
            JALTALORBabel.Reset();
            return MotorbikeScene.Build(scene, babel, port);
        }

        // Sends the tracking app's packet until the body tracking service reads it.
        static void Track(MotorbikeScene.Handles h, float lean, float screenDelta = 0f, int found = 1)
        {
            // The packet is found;lean;screenDelta, for example 1;6;0. The invariant culture keeps
            // the decimal point a period on any machine.
            byte[] packet = Encoding.ASCII.GetBytes(string.Format(CultureInfo.InvariantCulture, "{0};{1};{2}", found, lean, screenDelta));
            using (var udp = new UdpClient())
            {
                var clock = Stopwatch.StartNew();
                // UDP gives no delivery guarantee and the service reads on its own schedule, so
                // the packet is resent every 5 ms for up to 5 seconds. The loop stops once all
                // four getters match, with the screen delta read back as its absolute value over
                // 960, so 288 px gives 0.3.
                while (clock.ElapsedMilliseconds < 5000)
                {
                    udp.Send(packet, packet.Length, "127.0.0.1", h.bodyTrackingPort);
                    Thread.Sleep(5);
                    if (h.bodyTracking.IsReceivingData() && h.bodyTracking.GetRawBodyDelta() == lean
                        && h.bodyTracking.GetScreenDelta() == Math.Abs(screenDelta) / 960f && h.bodyTracking.BodyFound() == (found == 1))
                        return;
                }
            }
            throw new TimeoutException("no tracking packet received");
        }

        /// <summary>
        /// Input channel values are the normalised input times 10000, as the tests expect: a 0.4
        /// throttle reads 4000.
        /// </summary>
        static int In(MotorbikeScene.Handles h, int id) { return h.vehicle.data.Get(Channel.Input, id); }

        /// <summary>
        /// Sums only the relative torques; Forces returns the remaining, positional forces, so the
        /// two never overlap.
        /// </summary>
        static Vector3 Torque(MotorbikeScene.Handles h) { return h.rigidbody.appliedForces.Where(f => f.relativeTorque).Aggregate(Vector3.zero, (a, f) => a + f.value); }

        static AppliedForce[] Forces(MotorbikeScene.Handles h) { return h.rigidbody.appliedForces.Where(f => !f.relativeTorque).ToArray(); }

        /// <summary>
        /// Sets the absolute rotation, with roll on z and pitch on x, replacing any earlier roll.
        /// </summary>
        static void Roll(MotorbikeScene.Handles h, float degrees, float pitch = 0f) { h.root.transform.rotation = Quaternion.Euler(pitch, 0f, degrees); }

        /// <summary>
        /// Keeps the vehicle speed and every wheel's spin consistent, so readings based on either
        /// agree. For example, 10 m/s on a 0.3 m wheel gives 33.3 rad/s, the value the gyroscopic
        /// test relies on.
        /// </summary>
        static void Speed(MotorbikeScene.Handles h, float metersPerSecond)
        {
            h.vehicle.speed = metersPerSecond;
            foreach (VehicleBase.WheelState ws in h.vehicle.wheelState)
                ws.angularVelocity = metersPerSecond / ws.wheelCol.radius;
        }

        [Fact]
        public void RideControlWritesJoystickInputToTheVehicleChannel()
        {
            // Babel is off in this scene, so the joystick axes drive the ride: 0.4 throttle gives
            // 4000 with no brake, and a -0.3 horizontal axis gives a -3000 steer.
            var h = Scene(5101);
            Host.SetAxis("Joy1Axis3", 0.4f);
            Host.SetAxis("Horizontal", -0.3f);
            JALTALORBabel.Values["RearBrake"] = 0.8f;
            Host.SetKey(KeyCode.Joystick1Button2, true);
            Host.Step(2);

            Assert.Equal(4000, In(h, InputData.Throttle));
            Assert.Equal(0, In(h, InputData.Brake));
            Assert.Equal(-3000, h.steerSpy.read);
            Assert.Equal((int)SMBMotorbikeController.KeyPosition.Start, In(h, InputData.Key));
            Assert.Equal(0, In(h, InputData.ManualGear));
            Assert.Equal(4, In(h, InputData.AutomaticGear));
            Assert.Equal(1, JALTALORBabel.StartCount);

            // The same axis carries throttle and brake: -0.6 gives a 6000 brake and zero throttle.
            // The requested gear reaches ManualGear after one step.
            Host.SetAxis("Joy1Axis3", -0.6f);
            h.motorbike.RequestGear(3);
            Host.Step();
            Assert.Equal(0, In(h, InputData.Throttle));
            Assert.Equal(6000, In(h, InputData.Brake));
            Assert.Equal(3, In(h, InputData.ManualGear));
            Assert.Empty(Host.errors);
        }

        [Fact]
        public void RideControlReadsTheRigSignalsWhenBabelIsEnabled()
        {
            // Rig signals run from 0 to 1. Brakes and throttle scale straight to 10000 (FrontBrake
            // 0.2 gives Brake 2000, RearBrake 0.7 gives Handbrake 7000). Steer and HBToque are
            // centred on 0.5 and doubled: Steer 0.75 gives 5000, and HBToque 0.25 gives an
            // HBTorque of -0.5.
            var h = Scene(5102, babel: true);
            JALTALORBabel.Values["Throttle"] = 0.5f;
            JALTALORBabel.Values["FrontBrake"] = 0.2f;
            JALTALORBabel.Values["RearBrake"] = 0.7f;
            JALTALORBabel.Values["Steer"] = 0.75f;
            JALTALORBabel.Values["HBToque"] = 0.25f;
            JALTALORBabel.Values["Ignition"] = 1f;
            Host.Step(2);

            Assert.Equal(5000, In(h, InputData.Throttle));
            Assert.Equal(2000, In(h, InputData.Brake));
            Assert.Equal(7000, In(h, InputData.Handbrake));
            Assert.Equal(5000, h.steerSpy.read);
            Assert.Equal(-0.5f, h.input.HBTorque);
            Assert.Equal((int)SMBMotorbikeController.KeyPosition.Start, In(h, InputData.Key));
        }

        [Fact]
        public void IgnitionNeedsTheRearBrakeAndNoBlocker()
        {
            // With ignition on, a 0.5 rear brake leaves the key at 0, whereas the 0.7 in the
            // previous test gave Start.
            var h = Scene(5103, babel: true);
            JALTALORBabel.Values["Ignition"] = 1f;
            JALTALORBabel.Values["RearBrake"] = 0.5f;
            Host.Step(2);
            Assert.Equal(0, In(h, InputData.Key));

            // Each of the five blockers blocks on its own and forces Lock every frame.
            foreach (SMBIgnitionBlockerController.BlockerIndex index in Enum.GetValues(typeof(SMBIgnitionBlockerController.BlockerIndex)))
            {
                // Full rear brake on each pass, so only the blocker can keep the key at Lock.
                JALTALORBabel.Values["RearBrake"] = 1f;
                h.blockers.blockers[(int)index].SetIsBlocking(true);
                Assert.True(h.blockers.IsIgnitionBlocked());
                Host.Step();
                Assert.Equal((int)SMBMotorbikeController.KeyPosition.Lock, In(h, InputData.Key));
                h.blockers.blockers[(int)index].SetIsBlocking(false);
            }
            Assert.False(h.blockers.IsIgnitionBlocked());
            Host.Step();
            Assert.Equal((int)SMBMotorbikeController.KeyPosition.Start, In(h, InputData.Key));
        }

        [Fact]
        public void LeanFollowsTheTrackedBodyAfterItsDeadZoneAndAverage()
        {
            var h = Scene(5104);
            Host.Step();
            // 6 of 30 raw degrees = 0.2, after the 0.05 dead zone (0.2 - 0.05) / 0.95.
            const float target = 0.15f / 0.95f;
            Track(h, 6f);
            // Twelve steps fill the ten-sample average with the same reading.
            Host.Step(12);
            Assert.Equal(target, h.lean.GetBodyRollResult(), 4);
            Assert.Equal(target, h.lean.GetMotorbikeTargetRoll(), 4);
            // Upright, far from the -7.1 degree target: torqued toward it.
            Assert.Equal(new Vector3(0f, 0f, -5f), Torque(h));
            Assert.Equal(0f, h.lean.NMotorbikeRoll);

            // Within one degree of the target the roll is set directly and published.
            Roll(h, -7f, 4f);
            h.vehicle.localAcceleration = new Vector3(0f, 0f, 2f);
            Host.Step();
            Assert.Equal(-target, h.lean.NMotorbikeRoll, 4);
            Assert.Equal(target, h.lean.ModuleNMotorbikeRoll, 4);
            // Once the roll is set directly, z rotation is frozen.
            Assert.Equal(RigidbodyConstraints.FreezeRotationZ, h.rigidbody.constraints);
            Assert.Equal(4f / 20f, Native.PlatformPosition[0], 3);
            Assert.Equal(2f, Native.PlatformPosition[5]);

            // The mean of the last 10 samples: one opposite sample moves it to 0.8 of the target.
            Track(h, -6f);
            Host.Step();
            Assert.Equal(0.8f * target, h.lean.GetBodyRollResult(), 4);
            // Ten more steps replace every sample with the opposite lean.
            Host.Step(10);
            Assert.Equal(-target, h.lean.GetBodyRollResult(), 4);

            // A lean inside the dead zone counts as none.
            Track(h, 1f);
            Host.Step(10);
            Assert.Equal(0f, h.lean.GetBodyRollResult(), 4);
        }

        [Fact]
        public void HandlebarSendsHardnessAutosteeringSteerAndTurnsTheVisualBar()
        {
            var h = Scene(5105);
            h.handlebarController.allowAutosteering = true;
            Speed(h, 12f);
            h.frontWheel.steerAngle = 5f;
            Host.Step(2);
            // Speed sensor: 12 m/s * 3.6 / 120 km/h.
            Assert.Equal(0.36f, h.sensor.SpeedNormalized, 4);
            // Upright: speed curve 0.2 + 0.8 * 0.36, times the 0.8 bias, times the lean curve (1).
            Assert.Equal(0.488f * 0.8f, JALTALORBabel.FfbStrength, 4);
            Assert.Equal(1, JALTALORBabel.FfbActive);
            // 0.5 is the centre position while autosteering is off or inside its dead zone.
            Assert.Equal(0.5f, JALTALORBabel.FfbSteeringPosition);
            // The test expects the visual bar to turn twice the wheel's 5 degree steer angle.
            Assert.Equal(10f, h.handlebar.localEulerAngles.y, 3);

            // Rolled 10 degrees: autosteer 0.36 * 0.5 * 0.222 = 0.04 is inside its 0.05 dead zone.
            Roll(h, 10f);
            Host.Step(2);
            // A roll of 10 degrees scales the hardness by 1 - 0.5 * 10/45, about 0.889.
            Assert.Equal(0.488f * 0.8f * (1f - 0.5f * 10f / 45f), h.handlebarController.GetHBHardness(), 4);
            Assert.Equal(0f, h.handlebarController.GetHBAutosteeringTargetPosition());

            // Rolled 20 degrees: 0.08 -> 0.03 / 0.95, steering against the roll.
            Roll(h, 20f);
            Host.Step(2);
            Assert.Equal(-0.03f / 0.95f, h.handlebarController.GetHBAutosteeringTargetPosition(), 4);
            // The position is 0.5 minus half the autosteer target: a -0.0316 target gives 0.5158.
            Assert.Equal(0.5f + 0.015f / 0.95f, JALTALORBabel.FfbSteeringPosition, 4);

            // Steer input scales like the other channels: 0.25 gives 2500.
            h.handlebarController.SteerInput = 0.25f;
            Host.Step();
            Assert.Equal(2500, In(h, InputData.Steer));
        }

        [Fact]
        public void CamberForcePushesAgainstTheRollOnlyWhenApplicable()
        {
            var h = Scene(5106);
            Speed(h, 10f);
            h.vehicle.wheelState[0].verticalForce = 1000f;
            Roll(h, 10f);
            Host.Step(2);
            // roll (rad) * speed curve at 0.3 * front load * forceBias, against the roll.
            float magnitude = -10f * Mathf.Deg2Rad * (1f - 0.5f * 0.05f / 0.75f) * 1000f * 50f;
            AppliedForce force = Assert.Single(Forces(h));
            Assert.Equal(magnitude, force.value.x, 0);
            // The force acts at the CamberForcePoint clone, which the scene instantiates under the
            // root.
            Transform point = h.root.GetComponentsInChildren<Transform>().Single(t => t.name == "CamberForcePoint(Clone)");
            Assert.Equal(point.position, force.position);

            // A front wheel that has stopped spinning removes the force even though the vehicle
            // speed stays 10 m/s.
            h.vehicle.wheelState[0].angularVelocity = 0f;
            Host.Step();
            Assert.Empty(Forces(h));
            // Speed also restores the wheel spin, so here only the low speed suppresses the force.
            Speed(h, 0.2f);
            Host.Step();
            Assert.Empty(Forces(h));
        }

        [Fact]
        public void FallOffFromLeanOrImpactAndGetUp()
        {
            var h = Scene(5107);
            // Limit at standstill: 0.5 of 45 degrees.
            Roll(h, 20f);
            h.vehicle.localImpactVelocity = new Vector3(11f, 0f, 0f);
            Host.Step(3);
            Assert.False(h.fallOff.IsFallOff);
            // At 10 m/s (0.3 of the 120 km/h reference) the limit is the full 45 degrees.
            Speed(h, 10f);
            Roll(h, 30f);
            Host.Step(3);
            Assert.False(h.fallOff.IsFallOff);

            // Back at standstill the limit drops to 22.5 degrees, so the remaining 30 degree roll
            // drops the rider.
            Speed(h, 0f);
            Host.Step(2);
            Assert.True(h.fallOff.IsFallOff);
            Assert.False(h.lean.enabled);
            // Falling disables lean control, frees all rotation and applies a z torque of 20.
            Assert.Contains(h.rigidbody.appliedForces, f => f.relativeTorque && f.value == new Vector3(0f, 0f, 20f));
            Assert.Equal(RigidbodyConstraints.None, h.rigidbody.constraints);
            // The rider is still down after 140 steps and back up within 20 more. Getting up
            // re-enables lean, resets the published roll and freezes z again.
            Host.Step(140);
            Assert.True(h.fallOff.IsFallOff);
            Host.Step(20);
            Assert.False(h.fallOff.IsFallOff);
            Assert.True(h.lean.enabled);
            Assert.Equal(0f, h.lean.NMotorbikeRoll);
            Assert.Equal(RigidbodyConstraints.FreezeRotationZ, h.rigidbody.constraints);

            // 11.2 m/s crosses the impact threshold that 11 did not, and GetUp ends the fall at
            // the next step.
            h.vehicle.localImpactVelocity = new Vector3(11.2f, 0f, 0f);
            Host.Step(2);
            Assert.True(h.fallOff.IsFallOff);
            h.vehicle.localImpactVelocity = Vector3.zero;
            h.fallOff.GetUp();
            Host.Step();
            Assert.False(h.fallOff.IsFallOff);
        }

        [Fact]
        public void RumblePlaysAboveIdleScaledToMaxRpm()
        {
            var h = Scene(5108);
            // Engine rpm is written times 1000. The expected 3800/7800 is 5000 rpm measured above
            // idle against the span up to max rpm, and 1000 rpm is below idle, so the rumble
            // stops.
            h.vehicle.data.Set(Channel.Vehicle, VehicleData.EngineRpm, 5000 * 1000);
            Host.Step();
            Assert.True(Native.RumblePlaying);
            Assert.Equal(0, Native.RumbleIndex);
            Assert.Equal(3800f / 7800f, Native.RumbleIntensity, 4);

            h.vehicle.data.Set(Channel.Vehicle, VehicleData.EngineRpm, 1000 * 1000);
            Host.Step();
            Assert.False(Native.RumblePlaying);
        }

        [Fact]
        public void GyroscopicEffectRaisesInertiaWithWheelRpmAndRestoresIt()
        {
            var h = Scene(5109);
            Speed(h, 10f);
            Host.Step();
            var inertia = (EdyCommonTools.Inertia)h.vehicle.GetInternalObject(typeof(EdyCommonTools.Inertia));
            // The wheel spin is 10/0.3 = 33.3 rad/s, about 318 rpm, so rpm is about 637; y is then
            // about 638 and z about 1911 on a unit base tensor.
            float rpm = 2f * (10f / 0.3f) * Block.WToRpm;
            Assert.Equal(1f + rpm, inertia.settings.inertiaTensor.y, 2);
            Assert.Equal(1f + 3f * rpm, inertia.settings.inertiaTensor.z, 2);

            // Disabling restores the unit tensor at once, without a step.
            h.gyroscopic.enabled = false;
            Assert.Equal(Vector3.one, inertia.settings.inertiaTensor);
        }

        [Fact]
        public void BodyTrackingKeepsTheRiderOnTheBikeWithHysteresis()
        {
            var h = Scene(5110);
            Host.Step();
            Assert.False(h.bodyTracking.IsReceivingData());
            // 288 px = 0.3 of half the screen: between the 0.2 to get on and the 0.4 to stay on.
            Track(h, 3f, 288f);
            Host.Step();
            Assert.True(h.bodyTracking.BodyFound());
            Assert.False(h.bodyTracking.BodyOnBike());
            // A lean of 3 of 30 degrees normalises to 0.1; -100 px is 0.104 of half the screen,
            // inside the 0.2 needed to get on.
            Track(h, 3f, -100f);
            Host.Step();
            Assert.True(h.bodyTracking.IsRunning());
            Assert.Equal(0.1f, h.bodyTracking.GetNormalizedBodyDelta(), 4);
            Track(h, 3f, 288f);
            Host.Step();
            Assert.True(h.bodyTracking.BodyOnBike());
            // 480 px is 0.5, past the 0.4 stay-on limit.
            Track(h, 3f, 480f);
            Host.Step();
            Assert.False(h.bodyTracking.BodyOnBike());
            // found 0 drops both the body and the running state.
            Track(h, 3f, 0f, found: 0);
            Host.Step();
            Assert.False(h.bodyTracking.BodyFound());
            Assert.False(h.bodyTracking.IsRunning());
        }

        [Fact]
        public void BabelRigDriverIsStartedOnceShownDrivenAndClosed()
        {
            var h = Scene(5111);
            // With the status already at 2 the driver is not started, and the status shows as
            // text.
            JALTALORBabel.Status = 2;
            Host.Step();
            Assert.Equal(0, JALTALORBabel.StartCount);
            Assert.Equal("2", h.babelStatus.text);

            // Engage and parking read back as platform status 1 and 0; signal reads come straight
            // from JALTALORBabel's values.
            h.babel.PlatformEngage();
            Assert.Equal(1f, h.babel.GetPlatformStatus());
            h.babel.PlatformParking();
            Assert.Equal(0f, h.babel.GetPlatformStatus());
            JALTALORBabel.Values["Throttle"] = 0.3f;
            Assert.Equal(0.3f, h.babel.GetSignalValue("Throttle"));
            h.output.PlayRumble(1, 0.6f);
            Assert.Equal(1, Native.RumbleIndex);

            // Quitting closes the driver once and clears its status.
            Host.Quit();
            Assert.Equal(1, JALTALORBabel.CloseCount);
            Assert.Equal(0, JALTALORBabel.Status);
        }

        [Fact]
        public void BabelStartErrorIsLogged()
        {
            Scene(5112);
            // Left at its reset status, the driver is started once. A ConfigError result must be
            // logged, and the config path is built with the platform's separator.
            JALTALORBabel.StartResult = (int)BabelInput.InitStatusCode.ConfigError;
            Host.Step();
            Assert.Equal(1, JALTALORBabel.StartCount);
            Assert.EndsWith("SMBBabel" + System.IO.Path.DirectorySeparatorChar + "JALTALORBabelConfig.ini", JALTALORBabel.ConfigPath);
            Assert.Contains(Host.errors, e => e.Contains("Babel starting error"));
        }

        [Fact]
        public void VehicleWiresTheControllersOutsideTheTestScene()
        {
            // Outside the test scene the controllers are wired by the scene itself. A single force
            // and a single CamberForcePoint show they were set up exactly once. The strength uses
            // the speed curve at 0.3: 0.2 + 0.8 * 0.3 = 0.44.
            var h = Scene(5113, scene: "core scene");
            Speed(h, 10f);
            h.vehicle.wheelState[0].verticalForce = 1000f;
            Roll(h, 10f);
            Host.Step(2);
            Assert.Same(h.vehicle, h.lean.GetVehicle());
            Assert.Equal(1, JALTALORBabel.FfbActive);
            Assert.Equal(0.44f * 0.8f * (1f - 0.5f * 10f / 45f), JALTALORBabel.FfbStrength, 4);
            Assert.Single(Forces(h));
            Assert.Single(h.root.GetComponentsInChildren<Transform>(), t => t.name == "CamberForcePoint(Clone)");

            // The injected body tracking, started by the orchestrator, drives the lean, scaled by
            // the roll curve at 36 of 120 km/h (1 - 0.4 * 0.3).
            Track(h, 6f);
            Host.Step(3);
            Assert.Equal(0.88f * 0.15f / 0.95f, h.lean.GetBodyRollResult(), 4);

            // The fall-off generator got the vehicle physics.
            Speed(h, 0f);
            // 40 degrees at standstill exceeds the 22.5 degree limit, so falling here shows the
            // generator was given the vehicle.
            Roll(h, 40f);
            Host.Step(2);
            Assert.True(h.fallOff.IsFallOff);
            Assert.Empty(Host.errors);
        }
    }
}
