/*
 * Checks that the motorbike input modules carry Rewired axes and buttons to their components. It
 * covers lean and handlebar values on a Rig vehicle, the handlebar steer on a vehicle from the
 * full motorbike scene, and the kickstand button on KickstandComponent.
 */
using Rewired;
using UnityEngine;
using VehicleDynamics;
using VehicleDynamics.Input;
using VehiclePhysics;
using Xunit;

namespace Tests.InputModules
{
    public class MotorbikeInputTests
    {
        [Fact]
        public void LeanSourcesAndHandlebarSteerReachTheLeanComponent()
        {
            // The handlebar reads action 300 through its serialized inputActionId, while the lean
            // module reads axes 230 and 395.
            var r = Rig.Build(new LeanInput(), Rig.Set(new MotorBikeHandleBarInput(), "inputActionId", 300));
            var lean = r.Add<MotorcycleLeanComponent>();
            Rig.Axis(230, -0.4f);
            Rig.Axis(395, 0.7f);
            Rig.Axis(300, 0.25f);
            Rig.Step();
            Assert.Equal((-0.4f, 0.7f), (lean.LeanBasedOnSeatSensors, lean.LeanBasedOnInclinometer));
            // Steer is stored as an integer scaled by 10000: 0.25 becomes 2500.
            Assert.Equal(2500, r.In(InputData.Steer));
        }

        [Fact]
        public void MotorcycleHandlebarSteersTheVehicleThroughTheHandlebarController()
        {
            // The motorbike outside the test scene: its Vehicle runs the input module and hands
            // itself to the handlebar controller, whose frame work writes the steer channel.
            RewiredHost.Reset();
            BabelSystem.LowLevel.JALTALORBabel.Reset();
            var h = MotorbikeScene.Build("core scene", false, 5114);
            h.root.GetComponent<Vehicle>().inputModules.Add(Rig.Set(new MotorcycleHandlebarInput(), "inputActionId", 300));
            Rig.Axis(300, -0.6f);
            Rig.Step(2);
            // -0.6 on action 300 becomes -6000, the same 10000 scale as in the lean test.
            Assert.Equal(-6000, h.vehicle.data.Get(Channel.Input, InputData.Steer));
        }

        [Fact]
        public void KickstandFollowsItsButtonOnceInputIsReadyUntilTheVehicleIsGone()
        {
            var r = Rig.Build(new kickstandInput());
            var stand = r.Add<KickstandComponent>();
            // While Rewired is not ready the held button is not applied; once ready, the next
            // frame mounts the stand.
            RewiredHost.SetReady(false);
            Rig.Button(234, true);
            Rig.Step();
            Assert.False(stand.IsMounted);
            RewiredHost.SetReady(true);
            Rig.Step();
            Assert.True(stand.IsMounted);
            // From then on IsMounted follows the button with no frame run.
            Rig.Button(234, false);
            Assert.False(stand.IsMounted);
            Rig.Button(234, true);
            Assert.True(stand.IsMounted);

            // After the vehicle is destroyed and a frame runs, a release no longer reaches the
            // stand, which stays mounted.
            Object.Destroy(r.root);
            Rig.Step();
            Rig.Button(234, false);
            Assert.True(stand.IsMounted);
        }
    }
}
