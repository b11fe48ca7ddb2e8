/*
 * Runs the vehicle installer after the core services installer, with an optional installer in
 * between that binds a ServicesDefinition, and checks which configuration parser, factory and
 * vehicle-manager prefab end up bound. Configuration.ini under a temporary data path chooses
 * between the simple and the full factory. The static replay flag, a custom services definition
 * and the installer's debug flag choose which manager prefab is instantiated. The constructor and
 * Dispose save and restore the static data path and reset the replay flag around each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using TellaDor.Services;
using UnityEngine;
using VehicleFactory;
using Xunit;
using Zenject;

namespace Tests.VehicleHelpers;

/// <summary>
/// An empty subclass, so that the resolved service's type shows the custom prefab was used.
/// </summary>
public class CustomVehicleService : UserVehicleService
{
}

// Stands for a product installer that hands the custom services definition to the container.
public class DefinitionInstaller : MonoInstaller
{
    public ServicesDefinition definition;

    public override void InstallBindings()
    {
        Container.BindInstance(definition);
    }
}

public class VehicleInstallerTests : IDisposable
{
    /// <summary>
    /// Host.dataPath is static, so it is saved when the instance is built and restored in Dispose,
    /// which xUnit calls after each test.
    /// </summary>
    private readonly string oldData = Host.dataPath;

    public VehicleInstallerTests()
    {
        Host.dataPath = Path.Combine(Path.GetTempPath(), "vh-installer-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Host.dataPath);
    }

    public void Dispose()
    {
        // ReplayMode is static and would otherwise carry over into later tests.
        SimMode.ReplayMode = false;
        Directory.Delete(Host.dataPath, true);
        Host.dataPath = oldData;
    }

    /// <summary>
    /// Registers the prefab as a resource under its name; an instantiated copy is named
    /// "&lt;name&gt;(Clone)", as the assertions expect.
    /// </summary>
    private static GameObject Prefab<T>(string name) where T : Component
    {
        var go = new GameObject(name);
        go.AddComponent<T>();
        Host.AddResource(name, go);
        return go;
    }

    // A scene whose context runs the core services installer, then the given definition, then the vehicle installer.
    private DiContainer Scene(string config = "Product_Key=DRIVESIM", bool debug = false, ServicesDefinition definition = null)
    {
        Host.NewScene("installer");
        Rewired.RewiredHost.Reset();
        // Written before the host step so the installers read it while binding.
        File.WriteAllText(Path.Combine(Host.dataPath, "Configuration.ini"), config);
        var go = new GameObject("Context");
        var installers = new List<MonoInstaller> { go.AddComponent<CoreServicesInstaller>() };
        if (definition != null)
        {
            var d = go.AddComponent<DefinitionInstaller>();
            d.definition = definition;
            installers.Add(d);
        }
        var vehicle = go.AddComponent<VehicleInstaller>();
        vehicle.DebugMode = debug;
        vehicle.vehicleSettings = new VehicleInstaller.Settings
        {
            userVehicleManagerPrefab = Prefab<UserVehicleService>("Manager"),
            userVehicleManagerReplayPrefab = Prefab<UserVehicleService>("ReplayManager")
        };
        installers.Add(vehicle);
        var context = go.AddComponent<SceneContext>();
        context.Installers = installers;
        Host.Step();
        // Every scene must install without logging errors.
        Assert.Empty(Host.errors);
        return context.Container;
    }

    private static string ServiceName(DiContainer c) => ((Component)c.Resolve<IVehicleService>()).name;

    [Fact]
    public void InstallerBindsParserFullFactoryAndManagerService()
    {
        var c = Scene();
        Assert.IsType<VehicleConfigurationParserService>(c.Resolve<IVehicleConfigurationParser>());
        Assert.IsType<VehicleFactoryService>(c.Resolve<IVehicleFactory>());
        var service = c.Resolve<IVehicleService>();
        Assert.IsType<UserVehicleService>(service);
        Assert.Equal("Manager(Clone)", ((Component)service).name);
        // One manager instance is bound to IVehicleService, ISceneService and its concrete type.
        Assert.Same(service, c.Resolve<ISceneService>());
        Assert.Same(service, c.Resolve<UserVehicleService>());
        Assert.False(c.ResolveId<bool>("DebugDynamicsMode"));
    }

    [Fact]
    public void LogsimProductKeyOrRootChoosesTheSimpleFactory()
    {
        Assert.IsType<SimpleVehicleFactoryService>(Scene("Product_Key=logsim").Resolve<IVehicleFactory>());
        Assert.IsType<SimpleVehicleFactoryService>(Scene("Product_Root=LogSim").Resolve<IVehicleFactory>());
        // Key and root match "logsim" regardless of case, but the root "LOGSIM2" with a DRIVESIM
        // key keeps the full factory.
        Assert.IsType<VehicleFactoryService>(Scene("Product_Key=DRIVESIM\nProduct_Root=LOGSIM2").Resolve<IVehicleFactory>());
    }

    [Fact]
    public void ReplayModeCustomDefinitionAndDebugModeChooseTheManager()
    {
        SimMode.ReplayMode = true;
        // In replay mode the replay prefab is instantiated instead of the default manager.
        Assert.Equal("ReplayManager(Clone)", ServiceName(Scene()));
        SimMode.ReplayMode = false;

        var definition = new ServicesDefinition { VehicleServiceImpl = Prefab<CustomVehicleService>("Custom") };
        var c = Scene(definition: definition);
        Assert.IsType<CustomVehicleService>(c.Resolve<IVehicleService>());
        Assert.Same(c.Resolve<IVehicleService>(), c.Resolve<ISceneService>());
        Assert.Equal("Custom(Clone)", ServiceName(c));

        // Debug mode takes precedence over the custom definition: the default Manager prefab is
        // used and DebugDynamicsMode is bound true.
        c = Scene(debug: true, definition: definition);
        Assert.Equal("Manager(Clone)", ServiceName(c));
        Assert.True(c.ResolveId<bool>("DebugDynamicsMode"));
    }
}
