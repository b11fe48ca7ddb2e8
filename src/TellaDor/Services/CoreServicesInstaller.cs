using System;
using System.Collections.Generic;
using System.IO;
using TellaDor.Configuration;
using TellaDor.Services.Telemetry;
using TellaDor.SimulatorModes;
using UnityEngine;
using VehicleDatabase;
using Zenject;

namespace TellaDor.Services
{
    /// <summary>
    /// Binds the core services: the configuration read from the file under Application.dataPath
    /// (also set as JALTALORMonoInstaller.Configuration, so put this installer before the others),
    /// the localisation texts of Localization.ini there, the data bus, coroutines, telemetry,
    /// context, driver targets, FSMs, input, GUI, simulator modes, the vehicle database and the
    /// map from HUD descriptor types to the components made for them.
    /// </summary>
    public class CoreServicesInstaller : JALTALORMonoInstaller
    {
        public const string LocalizationFileName = "Localization.ini";

        [Serializable]
        public class DescriptorComponents
        {
            public string descriptor;
            public string components;
        }

        /// <summary>
        /// Descriptor type name and the comma separated component type names made for it.
        /// </summary>
        public List<DescriptorComponents> descriptorsToComponents = new List<DescriptorComponents>
        {
            new DescriptorComponents { descriptor = "TellaDor.HUD.HDES_CIPLogin", components = "TellaDor.HUD.HCOM_CIPLogin" },
            new DescriptorComponents { descriptor = "TellaDor.HUD.HDES_VideoPlayerConfig", components = "TellaDor.HUD.HCOM_VideoPlayerConfig" }
        };

        public override void InstallBindings()
        {
            Configuration = FileConfiguration.Load();
            Container.Bind<IConfiguration>().FromInstance(Configuration);

            var localization = new LocalizationService();
            localization.AddText(FileConfiguration.ReadPairs(Path.Combine(Application.dataPath, LocalizationFileName)));
            Container.Bind<ILocalizationService>().FromInstance(localization);

            var dataBus = new DataBusService();
            dataBus.GlobalInitialization();
            Container.Bind<IDataBusService>().FromInstance(dataBus);

            Container.Bind<ICoroutineService>().FromInstance(InScene<CoroutineService>());
            Container.Bind(typeof(ITelemetryService), typeof(IGlobalTelemetryService), typeof(TelemetryService))
                .To<TelemetryService>().FromNewComponentOnNewGameObject().AsSingle().NonLazy();
            Container.Bind<IContextService>().To<ContextService>().AsSingle();
            Container.Bind<IDriverTargetService>().To<DriverTargetService>().AsSingle();
            Container.Bind<FsmFactory>().FromInstance(InScene<FsmFactory>());
            Container.Bind<IInputService>().FromInstance(InScene<RewiredInputService>());
            Container.Bind<IGUIService>().To<GUIService>().AsSingle();
            Container.Bind<ISimulatorModes>().To<SimulatorModes.SimulatorModes>().AsSingle();
            Container.Bind<IVehicleDatabaseService>().To<VehicleDatabaseService>().AsSingle();

            var map = new Dictionary<string, string>();
            foreach (DescriptorComponents entry in descriptorsToComponents)
            {
                map[entry.descriptor] = entry.components;
            }
            Container.BindInstance(map).WithId("descriptorsToComponents");
        }

        /// <summary>
        /// The scene's component of the type, or a new one on a new object.
        /// </summary>
        private static T InScene<T>() where T : UnityEngine.Component
        {
            T found = FindObjectOfType<T>();
            return found != null ? found : new GameObject(typeof(T).Name).AddComponent<T>();
        }
    }
}
