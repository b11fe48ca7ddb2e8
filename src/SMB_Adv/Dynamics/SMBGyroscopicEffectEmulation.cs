using UnityEngine;
using VehiclePhysics;
using EdyCommonTools;

// This example shows the effect of changing the inertia tensor depending on the rpm.
// The inertia tensor controls the rolling inertia of the vehicle.
// At lower values the vehicle becomes more agile making it easier to flip, at high values the vehicle becomes sluggish.

namespace SMB_Adv.Dynamics
{
    /// <summary>
    /// Adds summed wheel spin to the inertia tensor every physics step, so faster wheels resist
    /// roll more. The captured tensor is restored when disabled.
    /// </summary>
    public class SMBGyroscopicEffectEmulation : VehicleBehaviour
    {
        // deltaPerRpm: defines how to convert from wheel velocity to a multiplier for the inertia tensor change.
        // The default values shown: (0, 1, 3) mean that the contribution of the pitch wheel velocity (in rpm) is zero,
        // the contribution of the roll wheel velocity is 1x, and the contribution of the yaw wheel velocity is 3x.
        public Vector3 deltaPerRpm = new Vector3(0.0f, 1.0f, 3.0f);

        Vector3 m_inertiaTensor;
        Inertia m_inertia;

        public void Initialize()
        {
            m_inertia = vehicle.GetInternalObject(typeof(Inertia)) as Inertia;
            m_inertiaTensor = m_inertia.settings.inertiaTensor;
        }

        public override void OnEnableVehicle()
        {
            m_inertia = vehicle.GetInternalObject(typeof(Inertia)) as Inertia;
            // The base tensor is captured once here. Each step adds to this base, so the increase
            // never accumulates across steps.
            m_inertiaTensor = m_inertia.settings.inertiaTensor;
        }

        public override void OnDisableVehicle()
        {
            // Puts back the tensor captured on enable.
            m_inertia.settings.inertiaTensor = m_inertiaTensor;
        }

        public override void FixedUpdateVehicle()
        {
            // The line below calculates an sum of the "rpm" for each wheel.
            // But making the inverse calculation: convert the wheel's angularVelocity to rpm.

            float gyroscopicRpm = 0.0f;
            for (int i = 0; i < vehicle.wheelState.Length; ++i)
            {
                VehicleBase.WheelState ws = vehicle.wheelState[i];
                // The absolute value makes reverse spin count like forward. Example: two wheels at
                // 500 rpm each sum to 1000, and (0, 1, 3) adds (0, 1000, 3000).
                gyroscopicRpm += MathUtility.FastAbs(ws.angularVelocity) * Block.WToRpm;
            }
            m_inertia.settings.inertiaTensor = m_inertiaTensor + gyroscopicRpm * deltaPerRpm;
        }
    }

}
