/*
 * Tests for HUD panels that follow the data bus or vehicle telemetry. The lamp panels start a lamp
 * test when the key goes to 0, then show their real states, and stop reacting once destroyed. The
 * dashboard handlers must get exactly one CheckState call per change, or read engine, key and
 * lights from telemetry. The pedal panel must pass driver targets to its pedal handlers and show
 * only for its own message.
 */
using TellaDor.HUD;
using TellaDor.ScriptableObjects.Data.MessageData;
using TellaDor.Services;
using UnityEngine;
using VehiclePhysics;
using Xunit;
using Zenject;

namespace Tests.Hud
{
    public class PanelTests
    {
        /// <summary>
        /// Lamp states are written before the panel is made: position lights on and beam lights
        /// off. So when the lamp test ends, the lamps show 1 and 0.
        /// </summary>
        static (IDataBusService, TestDescriptor, LampPanel) Lamps()
        {
            var context = Kit.Scene();
            Host.Step();
            var d = TestDescriptor.New();
            d.bar = new AbstractHComponentDescriptor.Bar { MinValue = 0, MaxValue = 100, BarComponents = new[] { Kit.Lamp(), Kit.Lamp(), Kit.Lamp(), Kit.Lamp() } };
            d.needle = new AbstractHComponentDescriptor.Needle { Pivot = new GameObject("pivot").transform, MinValue = 0, MaxValue = 200, MaxValueRotation = -270 };
            var bus = context.Container.Resolve<IDataBusService>();
            bus.Write(DataBusKey.PositionLights, true);
            bus.Write(DataBusKey.BeamLights, false);
            return (bus, d, Kit.Make<LampPanel>(context, d));
        }

        [Fact]
        public void DataBusLampsTestThenFollowTheirKeys()
        {
            var (bus, d, panel) = Lamps();
            // Both lamps are dark until an ignition key value arrives.
            Assert.Equal(new[] { 0f, 0f }, Kit.Alpha(d.lamp, d.lamp2));
            bus.Write(DataBusKey.IgnitionKey, 0);
            Assert.Equal(new[] { 1f, 1f }, Kit.Alpha(d.lamp, d.lamp2));
            // After the lamp test ends, the lamps return to their bus states.
            Host.Step(101);
            Assert.Equal(new[] { 1f, 0f }, Kit.Alpha(d.lamp, d.lamp2));

            bus.Write(DataBusKey.EngineRunning, true);
            bus.Write(DataBusKey.IgnitionKey, 1);
            bus.Write(DataBusKey.BeamLights, true);
            bus.Write(DataBusKey.PositionLights, false);
            Assert.Equal(new[] { 0f, 1f }, Kit.Alpha(d.lamp, d.lamp2));
            bus.Write(LampPanel.Fuel, 60f);
            Assert.Equal(new[] { 1f, 1f, 1f, 0f }, Kit.Alpha(d.bar.BarComponents));

            bus.Write(LampPanel.Speed, 100f);
            Host.Step();
            // Speed 100 on a 0–200 range with −270° at full scale targets −135°, shown as 225°.
            // One step only moves the needle a little below 360°, so it eases toward the target
            // over later steps.
            Assert.InRange(d.needle.Pivot.localEulerAngles.z, 300f, 359f);
            Host.Step(200);
            Assert.Equal(225f, d.needle.Pivot.localEulerAngles.z, 1);

            Object.Destroy(panel);
            Host.Step();
            bus.Write(DataBusKey.IgnitionKey, -1);
            // The destroyed panel is unsubscribed, so key −1 leaves lamp2 lit, and no error comes
            // from a callback on a destroyed object.
            Assert.Equal(1, d.lamp2.color.a);
            Assert.Empty(Host.errors);
        }

        [Fact]
        public void LampTestLastsTwoSecondsAndKeyMinusOneEndsIt()
        {
            var (bus, d, _) = Lamps();
            bus.Write(DataBusKey.IgnitionKey, 0);
            // The lamp test is still on after 98 steps and has ended by step 101.
            Host.Step(98);
            Assert.Equal(1, d.lamp2.color.a);
            Host.Step(3);
            Assert.Equal(0, d.lamp2.color.a);

            bus.Write(DataBusKey.IgnitionKey, -1);
            bus.Write(DataBusKey.IgnitionKey, 0);
            Host.Step(50);
            // Key −1 during a lamp test ends it, and the lamps stay dark for the next 100 steps
            // even though position lights are on.
            bus.Write(DataBusKey.IgnitionKey, -1);
            Assert.Equal(new[] { 0f, 0f }, Kit.Alpha(d.lamp, d.lamp2));
            Host.Step(100);
            Assert.Equal(new[] { 0f, 0f }, Kit.Alpha(d.lamp, d.lamp2));
        }

        [Fact]
        public void TelemetryLampsFollowTheVehicleAndKeyMinusOneEndsTheLampTest()
        {
            var context = Kit.Scene();
            Host.Step();
            var data = Kit.Vehicle(context);
            // The key is set to −1 in telemetry before the panel exists, so it starts with no lamp
            // test.
            data.Set(Channel.Input, InputData.Key, -1);
            context.Container.Resolve<IDataBusService>().Write(DataBusKey.PositionLights, true);
            var d = TestDescriptor.New();
            var panel = Kit.Make<LampPanelPI>(context, d);
            Host.Step(2);
            Assert.Equal(new[] { 0f, 0f }, Kit.Alpha(d.lamp, d.lamp2));

            data.Set(Channel.Input, InputData.Key, 0);
            Host.Step(50);
            Assert.Equal(new[] { 1f, 1f }, Kit.Alpha(d.lamp, d.lamp2));
            Host.Step(60);
            Assert.Equal(new[] { 1f, 0f }, Kit.Alpha(d.lamp, d.lamp2));

            // Key −1, 0, −1 on consecutive steps starts a lamp test and ends it at once, leaving
            // both lamps dark.
            foreach (int key in new[] { -1, 0, -1 })
            {
                data.Set(Channel.Input, InputData.Key, key);
                Host.Step();
            }
            Host.Step(150);
            Assert.Equal(new[] { 0f, 0f }, Kit.Alpha(d.lamp, d.lamp2));
            // Unity's overloaded == reports destroyed objects as null, so this checks that the
            // panel was not removed while a vehicle was present.
            Assert.True(panel != null);
        }

        [Fact]
        public void TelemetryPanelRemovesItselfWithoutTelemetryInfo()
        {
            var context = Kit.Scene();
            Host.Step();
            var panel = Kit.Make<LampPanelPI>(context);
            Host.Step(2);
            // With no vehicle made, the panel has no telemetry and is expected to destroy itself
            // within two steps.
            Assert.True(panel == null);
        }

        [Fact]
        public void DashboardChangesReachCheckStateOnceEach()
        {
            var context = Kit.Scene();
            Host.Step();
            var bus = context.Container.Resolve<IDataBusService>();
            var h = Kit.Make<Dash>(context).Handler;
            // The count is taken after initialisation, so calls made during setup are not counted.
            int calls = h.Calls;

            bus.Write(DataBusKey.IgnitionKey, 0);
            bus.Write(DataBusKey.EngineRunning, true);
            // Full beam lights count as a light for IsAnyLightOn.
            bus.Write(DataBusKey.FullBeamLights, true);
            Assert.Equal((true, 0, true, calls + 3), (h.IsEngineRunning, h.KeyState, h.IsAnyLightOn, h.Calls));

            Object.Destroy(Object.FindObjectOfType<Dash>().gameObject);
            Host.Step();
            bus.Write(DataBusKey.IgnitionKey, -1);
            // After the dashboard object is destroyed, bus writes no longer reach CheckState.
            Assert.Equal(calls + 3, h.Calls);
        }

        [Fact]
        public void TelemetryDashboardPollsEngineKeyAndLights()
        {
            var context = Kit.Scene();
            Host.Step();
            var data = Kit.Vehicle(context);
            var dash = Kit.Make<DashPI>(context);
            data.Set(Channel.Input, InputData.Key, 1);
            data.Set(Channel.Vehicle, VehiclePhysics.VehicleData.EngineWorking, 1);
            context.Container.Resolve<IDataBusService>().Write(DataBusKey.BeamLights, true);
            // The telemetry dashboard reads its values by polling, so the asserts wait two steps.
            Host.Step(2);
            var h = dash.Handler;
            Assert.Equal((true, 1, true), (h.IsEngineRunning, h.KeyState, h.IsAnyLightOn));
        }

        /// <summary>
        /// A message of another type, which the pedal panel must ignore.
        /// </summary>
        class OtherMessage : IHUDMessage { }

        [Fact]
        public void PedalTargetsReachTheirHandlersAndThePanelShowsForItsMessage()
        {
            var context = Kit.Scene();
            Host.Step();
            var d = TestDescriptor.New();
            var clutch = d.gameObject.AddComponent<HCOM_ClutchHandler>();
            var brake = d.gameObject.AddComponent<HCOM_BrakeHandler>();
            d.gameObject.AddComponent<HCOM_AcceleratorHandler>();
            var panel = Kit.Make<HCOM_PedalIndicationPanel>(context, d);
            panel.ShowComponent(null);
            // Showing with null data, even twice, keeps the panel hidden; only its message shows
            // it.
            panel.ShowComponent(null);
            Assert.False(panel.gameObject.activeSelf);

            context.Container.Resolve<IDriverTargetService>().SetTarget(DriverTargetService.TargetKey.Clutch, new RangeTargetValue(0.2f, 0.4f));
            // The clutch target reaches only the clutch handler; the brake handler's maximum stays
            // 0.
            Assert.Equal((0.2f, 0.4f, 0f), (clutch.MinTarget, clutch.MaxTarget, brake.MaxTarget));

            panel.ShowMessage(new OtherMessage());
            Assert.False(panel.gameObject.activeSelf);
            panel.ShowMessage(new PedalIndicationMessageData());
            Assert.True(panel.gameObject.activeSelf);
            panel.HideMessage(new PedalIndicationMessageData());
            Assert.False(panel.gameObject.activeSelf);
        }
    }
}
