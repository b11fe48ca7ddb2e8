/*
 * Stores the ripper's last lift and tilt inputs plus an InputsBlocked flag; the setters store
 * values without checking that flag.
 */
using UnityEngine;

namespace VehicleDynamics
{
    public class RipperComponent : MonoBehaviour, IRipper
    {
        public bool InputsBlocked { get; set; }

        public float LiftInput { get; private set; }

        public float TiltInput { get; private set; }

        public void SetLiftInput(float value)
        {
            LiftInput = value;
        }

        public void SetTiltInput(float value)
        {
            TiltInput = value;
        }
    }
}
