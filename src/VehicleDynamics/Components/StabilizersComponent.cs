using UnityEngine;

namespace VehicleDynamics
{
    /// <summary>
    /// The stabilizer legs of a machine; they move while their input (-1..1, set by the vehicle's
    /// input) is not zero.
    /// </summary>
    public class StabilizersComponent : MonoBehaviour, IStabilizers
    {
        public float stabilizersInput;

        public bool IsMoving()
        {
            return stabilizersInput != 0f;
        }
    }
}
