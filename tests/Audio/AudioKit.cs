using System;
using System.IO;
using TellaDor.Services;
using TellaDor.Services.Audio;
using TellaDor.SimulationManager;
using TellaDor.Vehicles;
using UnityEngine;
using VehicleDatabase;
using VehicleDynamics;
using VehicleDynamics.Sensor;
using VehiclePhysics;
using VehiclePhysics.Specialized;
using Zenject;

namespace Tests.Audio
{
    // A machine scene as the program builds it: core, vehicle, simulation and audio installers in a
    // SceneContext, the user's vehicle with its interior parts, and the vehicle's sound prefabs.
    public class AudioScene
    {
        /// <summary>
        /// Installers read this context; its Container stays null until the context's Awake has
        /// run.
        /// </summary>
        public SceneContext Context;
        public GameObject Vehicle;
        /// <summary>
        /// The VehicleBase on the vehicle object, which SpeedKmh drives by setting its speed.
        /// </summary>
        public VehicleBase Physics;

        public DiContainer Container => Context.Container;
        public T Get<T>() => Container.Resolve<T>();

        /// <summary>
        /// config holds key=value pairs separated by semicolons. machinery selects the machinery
        /// variant of the audio installer, and managers and pieces become the vehicle's sound
        /// prefabs.
        /// </summary>
        public static AudioScene Build(string config = "Product_Audiobank=Machine", bool machinery = false,
            GameObject[] managers = null, GameObject[] pieces = null)
        {
            Host.NewScene("audio");
            Rewired.RewiredHost.Reset();
            // The sound stub keeps its lists statically, so each is cleared to stop posts, banks,
            // values and suspension left by an earlier test from reaching this scene.
            AkSoundEngine.Playing.Clear();
            AkSoundEngine.Posted.Clear();
            AkSoundEngine.LoadedBanks.Clear();
            AkSoundEngine.MissingBanks.Clear();
            AkSoundEngine.RTPCValues.Clear();
            AkSoundEngine.States.Clear();
            AkSoundEngine.Switches.Clear();
            AkSoundEngine.AuxSends.Clear();
            AkSoundEngine.WakeupFromSuspend();
            // A GUID in "N" form gives each build its own folder, so every scene reads only the
            // configuration written for it.
            Host.dataPath = Path.Combine(Path.GetTempPath(), "audio" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Host.dataPath);
            // Each semicolon becomes a line break after the fixed product key;
            // "Product_Audiobank=Truck;Configuration_VolumeMaster=80" gives three lines:
            // Product_Key=SIM, Product_Audiobank=Truck, Configuration_VolumeMaster=80.
            File.WriteAllText(Path.Combine(Host.dataPath, "Configuration.ini"), "Product_Key=SIM\n" + config.Replace(";", "\n"));

            var manager = new GameObject("VehicleManager");
            manager.AddComponent<UserVehicleService>().vehicleSounds = new VehicleSounds { AudioManagers = managers, audioPieces = pieces };
            // The same manager object is also handed to the vehicle installer's settings below.
            Host.AddResource("VehicleManager", manager);

            var scene = new AudioScene { Vehicle = new GameObject("Machine") };
            scene.Vehicle.AddComponent<UserVehicle>();
            scene.Vehicle.AddComponent<VehicleDynamics.Vehicle>();
            scene.Physics = scene.Vehicle.AddComponent<VehicleBase>();
            scene.Vehicle.AddComponent<EngineComponent>();
            scene.Vehicle.AddComponent<IgnitionControllerComponent>();
            scene.Vehicle.AddComponent<VehicleRigidbodyComponent>();
            scene.Vehicle.AddComponent<SpeedSensorComponent>();
            scene.Vehicle.AddComponent<StabilizersComponent>();
            scene.Vehicle.AddComponent<ExcavatorControl>();

            var go = new GameObject("SceneContext");
            var vehicles = go.AddComponent<VehicleInstaller>();
            vehicles.vehicleSettings = new VehicleInstaller.Settings { userVehicleManagerPrefab = manager };
            var audio = go.AddComponent<AudioInstaller>();
            audio.MachineryAudio = machinery;
            scene.Context = go.AddComponent<SceneContext>();
            // This order is the order in which SceneContext.Awake runs the installers: core
            // services, vehicles, simulation, then audio.
            scene.Context.Installers = new MonoInstaller[] { go.AddComponent<CoreServicesInstaller>(), vehicles, go.AddComponent<SimulationInstaller>(), audio };
            return scene;
        }

        /// <summary>
        /// Makes a GameObject holding one T and registers it as a resource under the type's name;
        /// the returned object can go into the managers or pieces arrays.
        /// </summary>
        public static GameObject Prefab<T>() where T : Component
        {
            var go = new GameObject(typeof(T).Name);
            go.AddComponent<T>();
            Host.AddResource(typeof(T).Name, go);
            return go;
        }

        // The manager of the type made from the vehicle's sound prefabs.
        public T Manager<T>() where T : Component => Get<ISceneAudioService>() is Component c ? c.GetComponentInChildren<T>() : null;

        /// <summary>
        /// Checks direct children only, not deeper descendants.
        /// </summary>
        public static bool HasChild(Component parent, string name)
        {
            foreach (Transform child in parent.transform)
                if (child.name == name)
                    return true;
            return false;
        }

        /// <summary>
        /// Resolves the data bus on every call, so it needs the context to have been awakened
        /// first.
        /// </summary>
        public void Write(DataBusKey key, object value) => Get<IDataBusService>().Write(key, value);

        /// <summary>
        /// Converts km/h to the m/s the physics speed holds: 36 km/h gives 10.
        /// </summary>
        public void SpeedKmh(float kmh) => Physics.speed = kmh / 3.6f;

        /// <summary>
        /// Counts every post of that name, ended ones included, because EndEvent removes only from
        /// Playing.
        /// </summary>
        public static int Posted(string name) => AkSoundEngine.Posted.FindAll(p => p.EventName == name).Count;

        /// <summary>
        /// True only while an event of that name has not been ended or stopped.
        /// </summary>
        public static bool Playing(string name) => AkSoundEngine.Playing.Exists(p => p.EventName == name);

        /// <summary>
        /// Rounds seconds to whole frames: with a frame time of 0.02, 1.5 seconds gives 75 steps.
        /// </summary>
        public static void Seconds(float seconds) => Host.Step(Mathf.RoundToInt(seconds / Host.frameTime));
    }
}
