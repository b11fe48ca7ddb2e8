/*
 * Turns the held state of the Space key into an edge-filtered signal and subscribes an empty
 * handler to its high event. Init must run before Update, because Update drives the filter created
 * there, and Dispose detaches the handler. Init also stores the Rewired player and a tagged custom
 * controller in fields.
 */
using Rewired;
using UnityEngine;
using VehicleDynamics;
using VehicleDynamics.Input;
using TellaDor.Services;

public class FlankedSignalTestInputModule : BaseInputModule
{
    [ActionIdProperty(typeof(RewiredActions))]
    public int ActionToTest = 30;

    CustomController _customController;
    Player _rewiredPlayer;
    FilteredSignalEdge _testingFlankedSignal;

    public override void Init(IVehicle v, IInputService inputService)
    {
        base.Init(v, inputService);

        // The filter polls GetButton each time it is updated.
        _testingFlankedSignal = new FilteredSignalEdge(GetButton, 0.01f, 0.01f);
        _testingFlankedSignal.OnHigh += OnSpaceDown;

        _rewiredPlayer = ReInput.players.GetPlayer("Military");

        _customController = _rewiredPlayer.controllers.GetControllerWithTag<CustomController>("BabelMilitary");
    }

    public override void Dispose()
    {
        base.Dispose();
        _testingFlankedSignal.OnHigh -= OnSpaceDown;
    }

    void OnSpaceDown()
    {
    }

    public bool GetButton()
    {
        return UnityEngine.Input.GetKey(KeyCode.Space);
    }

    public override void Update()
    {
        _testingFlankedSignal.Update();
    }
}
