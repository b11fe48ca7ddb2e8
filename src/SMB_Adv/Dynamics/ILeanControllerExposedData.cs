/*
 * Nine getters in three triples of input or current value, result or target, and DZ: body roll,
 * motorbike roll and HB torque.
 */
using UnityEngine;

namespace SMB_Adv.Dynamics {
    public interface ILeanControllerExposedData {
        float GetRollInput();
        float GetBodyRollResult();
        float GetBodyRollDZ();
        float GetMotorbikeCurrentRoll();
        float GetMotorbikeTargetRoll();
        float GetMotorbikeRollDZ();
        float GetHBTorqueInput();
        float GetHBTorqueResult();
        float GetHBTorqueDZ();
    }
}
