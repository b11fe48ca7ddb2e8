/*
 * Stores the last maneuver input as given, without clamping or forwarding it.
 */
using UnityEngine;

namespace VehicleDynamics
{
    public class ManeuverComponent : MonoBehaviour, IManeuver
    {
        public float Input { get; private set; }

        public void SetInput(float value)
        {
            Input = value;
        }
    }
}
