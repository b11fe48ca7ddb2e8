/*
 * Holds the wipers and animation references for a vehicle's wiper movement. Validation requires at
 * least one wiper before it defers to the base descriptor check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
/**
 * Wiper Descriptor
 * 
 * Descriptor for wiper movement.
 **/
[DisallowMultipleComponent]
public class WiperDescriptor : BaseVehicleDescriptor
{
    [Serializable]
    public class Wiper
    {
        public GameObject wiper;
        public GameObject wiperDummy;
    }
    public RuntimeAnimatorController animatorController;
    public Animator WiperAnimator;

    public List<Wiper> wipers = new();

    public override bool ValidateDescriptor()
    {
        // A null or empty list fails with a message; the entries themselves are not checked.
        if (ObjectUtil.IsNull(wipers) || !wipers.Any())
        {
            ValidateMsg = "There is no wipers attached to Wiper Descriptor. Please fill";
            return false;
        }

        return base.ValidateDescriptor();
    }
}
