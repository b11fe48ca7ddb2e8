using UnityEngine;

/// <summary>
/// Points to the visual handlebar of a motorbike.
/// </summary>
[DisallowMultipleComponent]
public class HandlebarDescriptor : BaseVehicleDescriptor
{
    public Transform handlebar;
}
