/*
 * Declares an excavator controller contract: per-joint inputs for swing, boom, arm and bucket are
 * set and read back, and positions, local rotations and working flags are exposed per joint,
 * alongside speed-rate setters, lock and block flags and mode switches.
 */
using UnityEngine;
using VehicleDynamics;

public interface IExcavator
{
    Excavator.ShovelType ExcavatorType();

    bool Enabled { get; set; }

    void SetSwingSpeedRate(float value);

    void SetBoomSpeedRate(float value);

    void SetArmSpeedRate(float value);

    bool AguilonMode { get; }

    void SetAguilonMode(bool _enable);

    bool BucketLocked { get; set; }

    bool SwingBlocked { get; set; }

    /// <summary>
    /// Has no setter in this contract, unlike BucketLocked and SwingBlocked.
    /// </summary>
    bool InputsBlocked { get; }

    bool IsoSaeMode { get; set; }

    void SetBlocked(object blocker, bool isBlocked);

    /// <summary>
    /// The rate comes paired with an identity object, unlike the per-joint speed setters above.
    /// </summary>
    void SetOverallSpeedRate(object identity, float rate);

    void EnableParametersEditing(bool enable);

    void SetSwingInput(float input);

    void SetBoomInput(float input);

    void SetArmInput(float input);

    void SetBucketInput(float input);

    float GetSwingInput();

    float GetBoomInput();

    float GetArmInput();

    float GetBucketInput();

    float SwingPosition { get; }
    float BoomPosition { get; }
    float ArmPosition { get; }
    float BucketPosition { get; }

    Quaternion SwingLocalRotation { get; }
    Quaternion BoomLocalRotation { get; }
    Quaternion ArmLocalRotation { get; }
    Quaternion BucketLocalRotation { get; }

    bool IsSwingWorking();

    bool IsBoomWorking();

    bool IsArmWorking();

    bool IsBucketWorking();
}
