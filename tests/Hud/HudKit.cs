/*
 * Test fixtures that build HUD scenes the way the program wires them and supply small HUD
 * components to run in them. Kit.Scene writes a fresh data folder, registers the vehicle manager
 * and returns an unstarted SceneContext. The tests step the host before using its container.
 * Kit.Vehicle adds a user vehicle to that scene, and Kit.Make attaches a component to a descriptor
 * through the container. The subclasses below fill in the abstract hooks of the HUD base classes:
 * lamp maps, bus subscriptions, dashboard handlers and parameter editing. Each one sets
 * Initialized itself after base initialisation.
 */
using System;
using System.IO;
using Rewired;
using TellaDor.HUD;
using TellaDor.Services;
using TellaDor.Services.Telemetry;
using UnityEngine;
using UnityEngine.UI;
using VehiclePhysics;
using Zenject;

namespace Tests.Hud
{
    // Scenes as the program builds them: a SceneContext with CoreServicesInstaller then VehicleInstaller.
    public static class Kit
    {
        /// <summary>
        /// Builds a new scene whose configuration is always "Product_Key=SIM" followed by config,
        /// with texts as the whole localization file; empty arguments leave only that key and an
        /// empty localization file.
        /// </summary>
        public static SceneContext Scene(string config = "", string texts = "")
        {
            Host.NewScene("hud");
            RewiredHost.Reset();
            // The "N" format gives a GUID with no hyphens, so each call gets its own folder and no
            // test reads another's ini files.
            Host.dataPath = Path.Combine(Path.GetTempPath(), "hud" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Host.dataPath);
            File.WriteAllText(Path.Combine(Host.dataPath, "Configuration.ini"), "Product_Key=SIM\n" + config);
            File.WriteAllText(Path.Combine(Host.dataPath, "Localization.ini"), texts);
            var manager = new GameObject("VehicleManager");
            manager.AddComponent<UserVehicleService>();
            // The same VehicleManager object is registered as the "VehicleManager" resource and,
            // below, passed to the installer as its prefab.
            Host.AddResource("VehicleManager", manager);
            var go = new GameObject("SceneContext");
            var core = go.AddComponent<CoreServicesInstaller>();
            var vehicles = go.AddComponent<VehicleInstaller>();
            vehicles.vehicleSettings = new VehicleInstaller.Settings { userVehicleManagerPrefab = manager };
            var context = go.AddComponent<SceneContext>();
            // CoreServicesInstaller runs before VehicleInstaller, matching the order the program
            // uses.
            context.Installers = new MonoInstaller[] { core, vehicles };
            return context;
        }

        // The user's vehicle, made ready through the vehicle service; returns its data channels.
        public static VehiclePhysics.DataBus Vehicle(SceneContext context)
        {
            var go = new GameObject("Vehicle");
            go.AddComponent<TellaDor.Vehicles.UserVehicle>();
            go.AddComponent<VehicleDynamics.Vehicle>();
            var physics = go.AddComponent<VehicleBase>();
            // The three components share one GameObject, so the vehicle service finds the user
            // vehicle and its physics together when it initializes the scene.
            context.Container.Resolve<IVehicleService>().InitializeInScene(null);
            return physics.data;
        }

        // As AbstractHComponent.LoadDescriptorsToComponents does for a mapped descriptor.
        public static T Make<T>(SceneContext context, TestDescriptor d = null) where T : AbstractHComponent
        {
            d ??= TestDescriptor.New();
            // The container creates T on the descriptor's own GameObject and injects it, so the
            // component and its descriptor share one object.
            var component = (T)context.Container.InstantiateComponent(typeof(T), d.gameObject);
            // A null screen is passed; only the descriptor is given to the component.
            component.InitializeComponent(null, d);
            return component;
        }

        public static Image Lamp() => new GameObject("lamp").AddComponent<Image>();

        /// <summary>
        /// Returns the alpha of each graphic's colour in argument order; the tests use 1 for a lit
        /// lamp and 0 for an unlit one.
        /// </summary>
        public static float[] Alpha(params Graphic[] g) => Array.ConvertAll(g, x => x.color.a);
    }

    /// <summary>
    /// Minimal screen used to load a layout: showing does nothing, and loading only sets the data
    /// and maps descriptors.
    /// </summary>
    public class Loader : AbstractHComponent, IHScreen
    {
        public override void ShowComponent(object screenData) { }

        public void Load(GameObject instance, object data)
        {
            // ScreenData is set before the descriptors are mapped, so the components created from
            // them can already read it; the login label depends on IsStudent this way.
            ScreenData = data;
            LoadDescriptorsToComponents(instance);
        }
    }

    /// <summary>
    /// Shared test descriptor. New fills only the two lamps; callers that need bar and needle
    /// assign them, as PanelTests.Lamps does.
    /// </summary>
    public class TestDescriptor : AbstractHComponentDescriptor
    {
        public Image lamp, lamp2;
        public Bar bar;
        public Needle needle;

        public static TestDescriptor New()
        {
            var d = new GameObject("panel").AddComponent<TestDescriptor>();
            (d.lamp, d.lamp2) = (Kit.Lamp(), Kit.Lamp());
            return d;
        }
    }

    /// <summary>
    /// Lamp panel driven by the data bus: position lights light lamp, beam lights light lamp2, Fuel
    /// fills the bar and Speed drives the needle.
    /// </summary>
    public class LampPanel : GenericPanelHandler
    {
        /// <summary>
        /// Custom keys that exist only in these tests, written by PanelTests to drive the bar and
        /// the needle.
        /// </summary>
        public static readonly DataBusKey Fuel = new DataBusKey("Fuel"), Speed = new DataBusKey("Speed");
        TestDescriptor D => (TestDescriptor)ComponentDescriptor;

        /// <summary>
        /// The needle is registered only when its pivot is set, and it reads its value from the
        /// Speed key.
        /// </summary>
        public override void InitializeComponent(IHScreen screen, IHComponentDescriptor descriptor)
        {
            base.InitializeComponent(screen, descriptor);
            if (D.needle.Pivot != null) RegisterNeedle(D.needle, () => NeedleValueFor(Speed));
            Initialized = true;
        }

        protected override void InitDict()
        {
            AddSprite(DataBusKey.PositionLights, D.lamp);
            AddSprite(DataBusKey.BeamLights, D.lamp2);
        }

        /// <summary>
        /// Each subscription added here has a matching removal in UnsubscribeToBus, so a destroyed
        /// panel no longer reacts to bus writes.
        /// </summary>
        protected override void SubscribeToBus()
        {
            base.SubscribeToBus();
            databus.SubscribeOnChangeValue(DataBusKey.PositionLights, ApplyOnPanel);
            databus.SubscribeOnChangeValue(DataBusKey.BeamLights, ApplyOnPanel);
            databus.SubscribeOnChangeValue(Fuel, OnFuel);
        }

        protected override void UnsubscribeToBus()
        {
            base.UnsubscribeToBus();
            databus.UnsubscribeOnChangeValue(DataBusKey.PositionLights, ApplyOnPanel);
            databus.UnsubscribeOnChangeValue(DataBusKey.BeamLights, ApplyOnPanel);
            databus.UnsubscribeOnChangeValue(Fuel, OnFuel);
        }

        /// <summary>
        /// Example: with a 0–100 bar of four images, the test expects 60 to light the first three
        /// and leave the fourth at alpha 0.
        /// </summary>
        void OnFuel(DataBusObject o) => DrawBar(o, D.bar);
    }

    /// <summary>
    /// Telemetry variant of the lamp panel, mapping the position light and high beam telemetry ids
    /// to the same two lamps.
    /// </summary>
    public class LampPanelPI : GenericPanelHandlerPI
    {
        public override void InitializeComponent(IHScreen screen, IHComponentDescriptor descriptor)
        {
            base.InitializeComponent(screen, descriptor);
            Initialized = true;
        }

        protected override void InitDict()
        {
            AddSprite(TelemetryId.PositionLights, ((TestDescriptor)ComponentDescriptor).lamp);
            AddSprite(TelemetryId.HighBeam, ((TestDescriptor)ComponentDescriptor).lamp2);
        }
    }

    /// <summary>
    /// Counts every CheckState call before passing it on, so tests can see how many changes reached
    /// the handler.
    /// </summary>
    public class CountingDashboard : DashboardHandler
    {
        public int Calls;

        public override void CheckState(bool isEngineRunning, int keyState, bool isAnyLightOn)
        {
            Calls++;
            base.CheckState(isEngineRunning, keyState, isAnyLightOn);
        }
    }

    public class Dash : HCOM_DashboardHandler
    {
        public CountingDashboard Handler => (CountingDashboard)_dashboardHandler;

        /// <summary>
        /// The counting handler is assigned before the base call, so it is already in place while
        /// base initialisation runs.
        /// </summary>
        public override void InitializeComponent(IHScreen screen, IHComponentDescriptor descriptor)
        {
            _dashboardHandler = new CountingDashboard();
            base.InitializeComponent(screen, descriptor);
            Initialized = true;
        }
    }

    public class DashPI : HCOM_PI_DashboardHandler
    {
        public DashboardHandler Handler => _dashboardHandler;

        /// <summary>
        /// The handler is created only when the vehicle service reports ready; until then Handler
        /// stays unset.
        /// </summary>
        protected override void OnVehicleServiceReady()
        {
            _dashboardHandler = new DashboardHandler();
            Initialized = true;
        }
    }

    public class Parameters : AbstractParametersHComponent
    {
        public override void ShowComponent(object screenData) { }

        /// <summary>
        /// Gives the test direct access to the protected exercise configuration, which
        /// SaveParameters then writes to the context.
        /// </summary>
        public void Edit(TellaDor.IExerciseConfiguration configuration) => exerciseConfiguration = configuration;
    }
}
