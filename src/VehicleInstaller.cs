/*
 * Registers vehicle bindings in a Zenject container: a configuration parser, a vehicle factory
 * chosen from the product configuration, and a vehicle service built from a prefab. The service's
 * concrete type comes from the IVehicleService component on the chosen prefab. That type is bound
 * as one instance and then exposed as both IVehicleService and ISceneService.
 */
using Rewired;
using TellaDor.Services;
using TellaDor.Vehicles;
using System;
using UnityEngine;
using Zenject;
using VehicleDynamics;
using VehicleFactory;

public class VehicleInstaller : JALTALORMonoInstaller
{
    [Serializable]
    public class Settings
    {
        public GameObject userVehicleManagerPrefab;
        public GameObject userVehicleManagerReplayPrefab;
    }

    public bool DebugMode;
    public Settings vehicleSettings;
    /// <summary>
    /// Evaluated on each access, so the replay prefab is used whenever replay mode is on at install
    /// time.
    /// </summary>
    GameObject ManagerPrefab => SimMode.IsReplayMode() ?
                                        vehicleSettings.userVehicleManagerReplayPrefab :
                                           vehicleSettings.userVehicleManagerPrefab;

    public override void InstallBindings()
    {
        LogInstalling();
        InstallParser();
        InstallVehicleFactory();
        InstallVehicleService();
    }

    void InstallParser()
    {
        Container.BindInterfacesTo<VehicleConfigurationParserService>().AsSingle();
    }

    void InstallVehicleFactory()
    {
        // The simple factory is bound when Product_Key or Product_Root equals LOGSIM, ignoring
        // case. If Product_Root is absent, productRoot stays null and the string.Equals test is
        // false.
        JALTALORMonoInstaller.Configuration.TryGetValue("Product_Root", out string productRoot);
        if(JALTALORMonoInstaller.Configuration.GetValue("Product_Key").Equals("LOGSIM", StringComparison.InvariantCultureIgnoreCase) ||
           string.Equals(productRoot, "LOGSIM", StringComparison.InvariantCultureIgnoreCase))
        {
            Container.BindInterfacesTo<SimpleVehicleFactoryService>().AsSingle();
        }
        else
        {
            Container.BindInterfacesTo<VehicleFactoryService>().AsSingle();
        }
    }

    private void InstallVehicleService()
    {
        // In debug mode the custom services definition is skipped, so the ManagerPrefab choice is
        // used.
        var definition = DebugMode ? null : JALTALORMonoInstaller.CustomServicesDefinition(Container);
        IVehicleService vehicleService = ManagerPrefab.GetComponent<IVehicleService>();
        GameObject result = ManagerPrefab;

        // A definition replaces the prefab only when it supplies a VehicleServiceImpl object.
        if(definition != null && definition.VehicleServiceImpl != null)
        {
            vehicleService = definition.VehicleServiceImpl.GetComponent<IVehicleService>();
            result = definition.VehicleServiceImpl;
        }

        // The concrete type is bound once as a single instance, and both interfaces resolve to it,
        // so they share one object created from the prefab.
        Container.Bind(vehicleService.GetType())
            .FromComponentInNewPrefab(result)
            .AsSingle();

        Container.Bind<IVehicleService>().To(vehicleService.GetType()).FromResolve();
        Container.Bind<ISceneService>().To(vehicleService.GetType()).FromResolve();
        // DebugMode is offered for injection under the id DebugDynamicsMode.
        Container.BindInstance(DebugMode).WithId("DebugDynamicsMode");
    }

    void LogInstalling()
    {
        Debug.Log("Installing User Vehicle");
    }
}
