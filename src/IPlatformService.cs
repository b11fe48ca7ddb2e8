using UnityEngine;

/// <summary>
/// Access points of the Platform. All methods are ready-to-run.
/// </summary>
public interface IPlatformService
{
    #region START

    /// <summary>
    /// Initialize the Platform
    /// </summary>
    /// <param name="startedAction"></param>
    /// <param name="mode"></param>
    void StartPlatform(System.Action<bool> startedAction, int mode);

    /// <summary>
    /// Retuns initialization status:
    /// -1: Initialization in process
    /// 0: Couldn't find COM port
    /// 1: Platform Initialized OK on COM port
    /// </summary>
    int InitStatusCode { get; }

    /// <summary>
    /// Close the port and Release all platform
    /// </summary>
    void StopPlatform();

    /// <summary>
    /// Check if the platform is initializated
    /// </summary>
    /// <returns> true/false </returns>
    bool IsPlatfomInitialized();

    #endregion START

    #region Update

    /// <summary>
    /// This method will disable the dynamic mode (recovery)
    /// and bring the platform back to Home.
    /// </summary>
    void SetPlatformState(int value);

    /// <summary>
    /// This method will send the platfrom to the init position
    /// </summary>
    void ToInitialPosition();

    /// <summary>
    /// Update the pitch channel
    /// </summary>
    /// <param name="roll"></param>
    /// <param name="pitch"></param>
    void UpdatePitch(float roll, float pitch);

    #endregion Update

    #region Rumbles

    /// <summary>
    /// Update the acceleration channel
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="z"></param>
    void UpdateAcceleration(float x, float y, float z);

    /// <summary>
    /// Vector overload of UpdateAcceleration taking the three axes in one value.
    /// </summary>
    void UpdateAcceleration(Vector3 acceleration);

    /// <summary>
    /// Returns the current champ value.
    /// </summary>
    Vector3 GetCurrentAcceleration();

    /// <summary>
    /// Vibration.
    /// </summary>
    void PlayRumble(RumbleType type, float intensity);

    /// <summary>
    /// Stop vibration, if it exists
    /// </summary>
    void StopRumble();

    #endregion Rumbles

    #region Platform Sender

    /// <summary>
    /// Sends a full platform pose: pitch, roll, yaw, linear acceleration on three axes and angular
    /// acceleration.
    /// </summary>
    void SendPlatformPosition(float pitch, float roll, float yaw, float accX, float accY, float accZ, float angAcc);

    #endregion Platform Sender
}
