/*
 * Tests for session-level HUD pieces. The pedal graph samples telemetry, can be toggled and
 * paused, and leaves when the vehicle is finalised. Exercise parameters are kept by id and saved
 * into the context. Two statistics are checked: one counts off-to-on changes of a bus value, and
 * one reports the final value of a bus value.
 */
using System.Globalization;
using TellaDor.HUD;
using TellaDor.Services;
using TellaDor.Services.Telemetry;
using UnityEngine;
using UnityEngine.UI;
using VehiclePhysics;
using Xunit;

namespace Tests.Hud
{
    public class SessionTests
    {
        [Fact]
        public void PedalGraphSamplesTogglesPausesAndLeavesWithTheTelemetry()
        {
            var context = Kit.Scene();
            var go = new GameObject("graph");
            // Unity does not run Awake on a component of an inactive object, so the toggles can be
            // assigned by reflection before the manager starts.
            go.SetActive(false);
            var type = typeof(Graph).Assembly.GetType("TellaDor.HUD.VehiclePedalsGraphManager");
            var manager = go.AddComponent(type);
            var toggles = new Toggle[4];
            string[] names = { "BrakeToggle", "AcceleratorToggle", "ClutchToggle", "HandBrakeToggle" };
            for (int i = 0; i < 4; i++)
            {
                toggles[i] = new GameObject(names[i]).AddComponent<Toggle>();
                toggles[i].isOn = true;
                type.GetField(names[i]).SetValue(manager, toggles[i]);
            }
            Host.Step();
            var data = Kit.Vehicle(context);
            // Telemetry inputs use 0–10000, so throttle 5000 should plot as 0.5 and clutch 2500 as
            // 0.25.
            data.Set(Channel.Input, InputData.Throttle, 5000);
            data.Set(Channel.Input, InputData.Clutch, 2500);
            Host.Step();
            go.SetActive(true);
            Host.Step(55);

            var graph = go.GetComponent<Graph>();
            var gas = graph.GetChannel(1).Points;
            // Channels follow the toggle order: 0 brake, 1 accelerator, 2 clutch, 3 handbrake.
            // After 55 steps the graph holds four samples and four refreshes.
            Assert.Equal((true, 4, 4), (graph.IsPlaying, gas.Count, graph.RefreshCount));
            Assert.Equal((0f, 0.5f, 0.25f), (graph.GetChannel(0).Points[3].y, gas[0].y, graph.GetChannel(2).Points[3].y));
            // Turning off the clutch toggle hides only channel 2.
            toggles[2].isOn = false;
            Assert.Equal((false, true), (graph.GetChannel(2).Visible, graph.GetChannel(3).Visible));

            var telemetry = context.Container.Resolve<TelemetryService>();
            telemetry.PauseGraph();
            Host.Step(50);
            // While paused no samples are added; playing again adds one within ten steps.
            Assert.Equal((false, 4), (graph.IsPlaying, gas.Count));
            telemetry.PlayGraph();
            Host.Step(10);
            Assert.Equal(5, gas.Count);

            context.Container.Resolve<IVehicleService>().FinalizeInScene();
            Host.Step(50);
            // Finalising the vehicle destroys the manager and hides the channels, and no more
            // samples are added.
            Assert.True(manager == null);
            Assert.Equal((false, 5), (graph.GetChannel(1).Visible, gas.Count));
            Assert.Empty(Host.errors);
        }

        [Fact]
        public void ParametersAreKeptByIdAndSavedIntoTheContext()
        {
            var context = Kit.Scene();
            Host.Step();
            var parameters = Kit.Make<Parameters>(context);
            var exercise = new TellaDor.ExerciseConfiguration(new TellaDor.ExerciseTemplate { Name = "a" });
            parameters.Edit(exercise);
            parameters.StoreParameter("SPAWN_POINT", "2");
            // Storing an id again replaces its value; an unknown id returns null.
            parameters.StoreParameter("SPAWN_POINT", "3");
            Assert.Equal("3", parameters.GetParameter("SPAWN_POINT"));
            Assert.Null(parameters.GetParameter("WEATHER"));

            parameters.SaveParameters();
            var session = context.Container.Resolve<IContextService>();
            Assert.Same(exercise, session.CurrentExerciseConfiguration);
            Assert.Equal("3", session.OriginalExerciseParameteres["SPAWN_POINT"]);
        }

        [Fact]
        public void ActiveCounterCountsOffToOnChangesAndClosesTheRunAtTheEnd()
        {
            var context = Kit.Scene();
            Host.Step();
            var bus = context.Container.Resolve<IDataBusService>();
            var key = new DataBusKey("Blinker");
            var counter = new StatistActiveCounter("Blinks", key);
            counter.SubscribeBus(bus);
            // Values 0, 2, 3, 0, 1 make two off-to-on changes, 0→2 and 0→1; 2→3 stays on and is
            // not counted.
            foreach (float v in new[] { 0f, 2f, 3f, 0f, 1f }) bus.Write(key, v);
            counter.OnFinalValue();
            Assert.Equal(2, counter.GetResponse());
            // The final value closed the open run, so the next value above 0 starts a new one.
            bus.Write(key, 2f);
            Assert.Equal(3, counter.GetResponse());

            // After OnDisable, bus changes are no longer counted, so the node still reports 3.
            counter.OnDisable();
            bus.Write(key, 0f);
            bus.Write(key, 1f);
            Assert.Equal("<Blinks>3</Blinks>", counter.BuildXmlNode());

            // A counter given no bus is disabled without error.
            var unbound = new StatistActiveCounter("Blinks", key);
            unbound.SubscribeBus(null);
            unbound.OnDisable();
        }

        [Fact]
        public void EndExerciseStatistReportsTheFinalBusValueInTheInvariantCulture()
        {
            var context = Kit.Scene();
            Host.Step();
            var bus = context.Container.Resolve<IDataBusService>();
            var key = new DataBusKey("Distance");
            var statist = new EndExerciseStatist("Distance", key, "Locution_0100");
            statist.SubscribeBus(bus);
            // With no value written, the response is null and one error is logged.
            statist.OnFinalValue();
            Assert.Null(statist.GetResponse());
            Assert.Single(Host.errors);

            bus.Write(key, 1.5f);
            bus.Write(key, 1234.5f);
            var culture = CultureInfo.CurrentCulture;
            // Under de-DE the value would be written as "1234,5". The test checks that the
            // invariant "1234.5" is reported, and that the value captured at OnFinalValue is kept
            // although 9 was written after it.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            statist.OnFinalValue();
            bus.Write(key, 9f);
            string node = statist.BuildXmlNode();
            CultureInfo.CurrentCulture = culture;
            Assert.Equal("<Distance>1234.5</Distance>", node);
        }
    }
}
