using SMB_Adv;
using SMB_Adv.Dynamics;
using Rewired;
using UnityEngine;
using UnityEngine.UI;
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
            var r = Rig.Build(new LeanInput(), Rig.Set(new MotorBikeHandleBarInput(), "inputActionId", 300));
            var lean = r.Add<MotorcycleLeanComponent>();
            Rig.Axis(230, -0.4f);
            Rig.Axis(395, 0.7f);
            Rig.Axis(300, 0.25f);
            Rig.Step();
            Assert.Equal((-0.4f, 0.7f), (lean.LeanBasedOnSeatSensors, lean.LeanBasedOnInclinometer));
            Assert.Equal(2500, r.In(InputData.Steer));
        }

        [Fact]
        public void MotorcycleHandlebarSteersTheHandlebarController()
        {
            var r = Rig.Build<VPTwoWheelController>(Rig.Set(new MotorcycleHandlebarInput(), "inputActionId", 300));
            r.Add<HandlebarDescriptor>().handlebar = new GameObject("Handlebar").transform;
            var output = new GameObject("SMB").AddComponent<SMBOutput>();
            Rig.Set(output.gameObject.AddComponent<SMBBabelController>(), "textStatus", output.gameObject.AddComponent<Text>());
            // Its own frame work needs the whole motorbike; here only what it is handed counts.
            var handlebar = Rig.Set(r.Add<HandlebarController>(), "outputService", output);
            handlebar.enabled = false;
            Rig.Axis(300, -0.6f);
            Rig.Step();
            Assert.Equal(-0.6f, Rig.Get(handlebar, "steerValue"));
        }

        [Fact]
        public void KickstandFollowsItsButtonOnceInputIsReadyUntilTheVehicleIsGone()
        {
            var r = Rig.Build(new kickstandInput());
            var stand = r.Add<KickstandComponent>();
            RewiredHost.SetReady(false);
            Rig.Button(234, true);
            Rig.Step();
            Assert.False(stand.IsMounted);
            RewiredHost.SetReady(true);
            Rig.Step();
            Assert.True(stand.IsMounted);
            Rig.Button(234, false);
            Assert.False(stand.IsMounted);
            Rig.Button(234, true);
            Assert.True(stand.IsMounted);

            Object.Destroy(r.root);
            Rig.Step();
            Rig.Button(234, false);
            Assert.True(stand.IsMounted);
        }
    }
}
