using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texture pivots of a vehicle part, with the atlas category they take their texture from.
/// </summary>
public class VehicleTextureDescriptor : BaseVehicleDescriptor
{
    public enum AtlasCategory
    {
        BODY,
        WHEEL,
        INTERIOR,
        GLASS
    }

    [Serializable]
    public class MyList
    {
        public Transform TransformPivot;
    }

    [SerializeField] protected AtlasCategory _vehicleTextureCategory;
    [SerializeField] private List<MyList> transformPivots = new List<MyList>();

    public List<MyList> TransformPivots => transformPivots;
}
