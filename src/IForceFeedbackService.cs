/// <summary>
/// Access points of the FBBService. All methods are ready-to-run.
/// </summary>
public interface IForceFeedbackService
{
    #region Start

    /// <summary>
    /// Initialize the Platform
    /// </summary>
    /// <param name="startedAction"></param>
    void StartForceFeedback(System.Action<bool> startedAction);

    /// <summary>
    /// Retuns initialization status:
    /// -1: Initialization in process
    /// 0: Couldn't find COM port
    /// 1: Platform Initialized OK on COM port
    /// </summary>
    int InitStatusCode { get; }

    #endregion Start

    #region Update

    /// <summary>
    /// Enables or sets active/inactive the FBB
    /// </summary>
    /// <param name="active"> Value to change</param>
    void SetFBBActive(bool active);

    /// <summary>
    /// Sets locked or unlocked the FBB
    /// </summary>
    /// <param name="locked"> bool </param>
    void SetFBBLock(bool locked);

    /// <summary>
    /// Sets vehicle running state Start/Stop
    /// </summary>
    /// <param name="started"></param>
    void SetVehicleStarted(bool started);

    /// <summary>
    /// Update the wheel movement of the vehicle
    /// </summary>
    /// <param name="leftPressure"> value to up or down </param>
    /// <param name="rightPressure"> value to rigth or left </param>
    void UpdateFBBWheel(float leftPressure, float rightPressure, float wheelType);

    /// <summary>
    /// Update the road rugosity and friction
    /// </summary>
    /// <param name="friction"></param>
    /// <param name="rugosity"></param>
    void UpdateRoad(float friction, float rugosity);

    /// <summary>
    /// Per-frame dynamic feedback: vehicle speed plus lateral force and shock for the left and
    /// right sides.
    /// </summary>
    void UpdateFBBDynamic(float speed, float leftLateralForce, float leftShock, float rightLateralForce, float rightShock);

    #endregion Update

    #region Vibrations

    /// <summary>
    /// Vibration setters take an intensity; each channel (wheel, gear, brake, clutch, RPM) is set
    /// independently.
    /// </summary>
    void SetWheelVibration(float intensity);

    void SetGearVibration(float intensity);

    void SetBrakeVibration(float intensity);

    void SetClucthVibration(float intensity);

    void SetRPMVibration(float intensity);

    #endregion Vibrations

    #region Safety mode

    /// <summary>
    /// Locks or unlocks the gearbox as part of the safety mode.
    /// </summary>
    void SetGearboxLocked(bool isLocked);

    #endregion Safety mode

    #region Handlebar

    /// <summary>
    /// Handlebar strength and position are set separately, each as a single value.
    /// </summary>
    void SetHandlebarStrength(float value);

    void SetHandlebarPositon(float value);

    #endregion Handlebar
}
