using UnityEngine;

/// <summary>
/// Base of the vehicle descriptors: each checks its own data and leaves the reason of a failure
/// in ValidateMsg.
/// </summary>
public abstract class BaseVehicleDescriptor : MonoBehaviour
{
    public string ValidateMsg { get; protected set; } = string.Empty;

    public virtual bool ValidateDescriptor()
    {
        ValidateMsg = string.Empty;
        return true;
    }
}
