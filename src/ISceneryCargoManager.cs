/*
 * Declares a cargo manager contract: read-only totals for cargo in the vehicle and unloaded on
 * dumpers, ground and crusher, events for load-level changes, user clearing and shovel unloads,
 * fixed-step dumper load-level setters, and subscription of unload zone containers.
 */
using System;
using System.Collections.Generic;

public interface ISceneryCargoManager
{
    #region Returned data from signals
    float CargoInVehicle { get; }

    float SandUnloadedOnDumper { get; }

    float RocksUnloadedOnDumper { get; }

    float SandUnloadedOnGround { get; }

    float RocksUnloadedOnGround { get; }

    float MaterialUnloadedOnCrusher { get; }

    float DumpersLoadLevelSettedFromPI { get; }

    int LoadCyclesCounter { get; }

    float WastedCargo { get; }

    float CargoUnloaded { get; }

    #endregion Returned data from signals

    #region User events
    event Action OnDumpersLoadLevelChanged;
    event Action<float[]> OnUserClearDumpersLoad;

    event Action<float> OnShovelUnloaded;
    void SetDumpersEmptyFromUser();

    /// <summary>
    /// Five fixed setters cover 0, 25, 50, 75 and 100 instead of one parameterized call.
    /// </summary>
    void SetDumpersLoadLevel0();

    void SetDumpersLoadLevel25();

    void SetDumpersLoadLevel50();

    void SetDumpersLoadLevel75();

    void SetDumpersLoadLevel100();

    #endregion User events

    #region Unload Zone Management
    List<UnloadZoneContainer> GetUnloadZoneContainers { get; }

    bool HasAnyZoneChange { get; }

    void SubscribeToCargoOperations(UnloadZoneContainer UZContainer);

    void UnsubscribeToCargoOperations(UnloadZoneContainer UZContainer);

    /// <summary>
    /// Declared directly rather than through IDisposable.
    /// </summary>
    void Dispose();

    #endregion Unload Zone Management
}
