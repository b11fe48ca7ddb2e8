/*
 * Describes a vehicle's wheels as a list of axles, each with either one wheel or a left and right
 * pair, and checks that list. An axle is valid when its single wheel is set, or when both side
 * wheels are set and are different transforms. ValidateDescriptor needs a non-empty list, valid
 * axles and indices equal to list positions before it defers to the base check. OnValidate logs an
 * error when the check fails.
 */
#pragma warning disable CS0109

using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/**
 * Wheels
 * 
 * Defines an class with an list of axles. Each axle has a unique wheel or a left and a right wheel.
 **/
[DisallowMultipleComponent]
public class WheelsDescriptor : BaseVehicleDescriptor
{
    [Serializable]
    public class Axle : IComparable<Axle>
    {
        /// <summary>
        /// Must equal the axle's position in the list for validation to pass.
        /// </summary>
        public int index;

        //Wheel type
        public WheelDescriptor uniqueWheel;

        //Left and Right wheel type
        public WheelDescriptor leftWheel;
        public WheelDescriptor rightWheel;

        /// <summary>
        /// All three descriptors start as empty instances, so IsValid can be called without null
        /// checks. A new axle stays invalid until a wheel is assigned.
        /// </summary>
        public Axle()
        {
            index = 0;
            uniqueWheel = new WheelDescriptor();
            leftWheel = new WheelDescriptor();
            rightWheel = new WheelDescriptor();
        }

        /// <summary>
        /// Orders axles by index, for example when the list is sorted; other must not be null.
        /// </summary>
        public int CompareTo(Axle other) => index.CompareTo(other.index);

        public bool IsValid()
        {
            if (uniqueWheel.IsValid())
            {
                return true;
            }
            // Checked only when the single wheel is unset, so a pair that uses the same transform
            // on both sides fails.
            if(leftWheel.IsValid() && rightWheel.IsValid() && leftWheel.wheel != rightWheel.wheel)
            {
                return true;
            }
            return false;
        }
    }

    [Serializable]
    public class WheelDescriptor
    {
        public Transform suspension;
        public Transform caliper;

        [NotNull]
        public Transform wheel;

        public bool IsValid()
        {
            return wheel != null;
        }
    }

    public List<Axle> axles = new();

    public Transform[] GetAllTransformWheels()
    {
        var wheels = new List<Transform>();
        foreach (Axle axle in axles)
        {
            // A set single wheel takes priority and adds one transform. Otherwise both side wheels
            // are added, even when one is null. For example, axles [single, pair] give three
            // transforms.
            if (axle.uniqueWheel.IsValid())
            {
                wheels.Add(axle.uniqueWheel.wheel);
            }
            else
            {
                wheels.Add(axle.leftWheel.wheel);
                wheels.Add(axle.rightWheel.wheel);
            }
        }
        return wheels.ToArray();
    }

    public override bool ValidateDescriptor()
    {
        int numAxles = axles.Count;
        if (numAxles == 0)
        {
            ValidateMsg = "Axle list is in Wheels descriptor is empty. Please fill";
            return false;
        }

        foreach (var axle in axles)
        {
            if (!axle.IsValid())
            {
                ValidateMsg = "Null or Duplicated wheel in axle: " + axle.index + ". Please check";
                return false;
            }
        }

        // Example: indices [0,2,1] fail at position 1 with index 2, because the list order must
        // match the indices and not just the set of values.
        for (int i = 0; i < numAxles; i++)
        {
            var index = axles[i].index;
            if (index != i)
            {
                ValidateMsg = "Axle index:" + index + " is incorrect. Maybe is duplicated. Index needs to be [0, Count of Axles - 1]";
                return false;
            }
        }

        return base.ValidateDescriptor();
    }

    /// <summary>
    /// Unity calls this in the editor when values change, so errors show up while editing.
    /// </summary>
    private void OnValidate()
    {
        if (!ValidateDescriptor())
        {
            Debug.LogError("Wheels Descriptor error in: " + gameObject.name + " .Please check.", gameObject);
        }
    }
}
