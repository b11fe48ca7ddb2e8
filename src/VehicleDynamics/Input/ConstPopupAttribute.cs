using System;
using UnityEngine;

namespace VehicleDynamics.Input
{
    /// <summary>
    /// Shows an int field as a choice among the int constants of the given type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ConstPopupAttribute : PropertyAttribute
    {
        public ConstPopupAttribute(Type type)
        {
        }
    }
}
