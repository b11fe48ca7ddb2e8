/*
 * Three getters exposing HB hardness, HB autosteering target position and DZ HB autosteering
 * values.
 */
using UnityEngine;

namespace SMB_Adv.Dynamics {
    public interface IHBControllerExposedData {
        float GetHBHardness();
        float GetHBAutosteeringTargetPosition();
        float GetDZHBAutosteering();
    }
}
