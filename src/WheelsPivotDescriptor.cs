/*
 * Splits the texture pivots from VehicleTextureDescriptor into front and back wheel lists by
 * matching each pivot's name. SetWheelsFrontBack rebuilds both lists from scratch, so it has to
 * run again after the pivots change. The lists are serialized but hidden in the inspector.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

/**
 * Wheels Pivot
 * 
 * Sorts the texture pivots of the vehicle into front and back wheels.
 **/
public class WheelsPivotDescriptor : VehicleTextureDescriptor
{
    /// <summary>
    /// The pattern has no anchors, so it matches anywhere in the name. Car_Wheel_FL and Wheel_F
    /// both match, since F+ needs at least one F and the L/R group is optional.
    /// </summary>
    const string RegularExpressionF = @"Wheel_F+(L|R)*";
    const string RegularExpressionB = @"Wheel_B+(L|R)*";

    [SerializeField, HideInInspector] private List<Transform> frontWheels = new();
    [SerializeField, HideInInspector] private List<Transform> backWheels = new();

    public WheelsPivotDescriptor()
    {
        _vehicleTextureCategory = VehicleTextureDescriptor.AtlasCategory.WHEEL;
    }

    public List<Transform> FrontWheels => frontWheels;
    public List<Transform> BackWheels => backWheels;

    public void SetWheelsFrontBack()
    {
        frontWheels.Clear();
        backWheels.Clear();
        // Only the front pattern is used, so every name that does not match goes to the back list,
        // even one without Wheel_B. Case is ignored, so wheel_fr counts as front.
        Regex rxFrontWheel = new Regex(RegularExpressionF, RegexOptions.IgnoreCase | RegexOptions.Singleline);
        foreach (MyList pivot in TransformPivots)
        {
            var m = rxFrontWheel.Match(pivot.TransformPivot.name);
            if (m.Success)
                FrontWheels.Add(pivot.TransformPivot);
            else
                BackWheels.Add(pivot.TransformPivot);
        }
    }

    public static class OffsetTextures
    {
        public static Vector2 OffsetY = new(0, 0.25f);
    }

}
