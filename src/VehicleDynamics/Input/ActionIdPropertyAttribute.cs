using System;
using UnityEngine;

namespace VehicleDynamics.Input
{
    /// <summary>
    /// Shows an int field as a choice among the action ids that the given type names.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ActionIdPropertyAttribute : PropertyAttribute
    {
        public ActionIdPropertyAttribute(Type type)
        {
        }
    }
}
