/*
 * Keeps a pedal's minimum and maximum target; SetObjetive is virtual, and the base stores the two
 * bounds exactly as given, without ordering or checking them.
 */
using TellaDor.Services;
using UnityEngine;

namespace TellaDor.HUD
{
    /// <summary>
    /// Shows the target range for one pedal.
    /// </summary>
    public abstract class HCOM_PedalHandler : MonoBehaviour
    {
        public float MinTarget { get; protected set; }
        public float MaxTarget { get; protected set; }

        public virtual void SetObjetive(DriverTargetService.TargetKey targetKey, float minValue, float maxValue)
        {
            MinTarget = minValue;
            MaxTarget = maxValue;
        }
    }
}
