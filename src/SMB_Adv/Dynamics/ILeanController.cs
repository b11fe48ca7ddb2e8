/*
 * Read-only motorbike roll values: NMotorbikeRoll and its counterpart ModuleNMotorbikeRoll.
 */
using UnityEngine;

namespace SMB_Adv.Dynamics {
    public interface ILeanController {
        float ModuleNMotorbikeRoll { get; }

        float NMotorbikeRoll { get; }
    }
}
