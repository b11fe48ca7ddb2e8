/*
 * Drives rumble from engine speed: each frame it reads the engine rpm through the lean controller,
 * scales it between idle rpm and MaxRpm, and plays or stops rumble on the output. Init must run
 * first, since Update uses the references it stores.
 */
using UnityEngine;
using EdyCommonTools;
using SMB_Adv.Motorbike;

namespace SMB_Adv.Dynamics
{
    public class SMBRumbleController : MonoBehaviour
    {

       [SerializeField] SMBMotorbikeController motorbikeController;
        [SerializeField] int MaxRpm;

        LeanController dynamicsController;
        SMBOutput output;

        public void Init()
        {
            dynamicsController = motorbikeController.leanController;
            output = motorbikeController.outputs;
        }

        void Update()
        {
            float rpm = dynamicsController.GetVehicle().data.Get(VehiclePhysics.Channel.Vehicle, VehiclePhysics.VehicleData.EngineRpm) / 1000f;
            float rpm01 = Tools.Scale01(rpm, dynamicsController.GetVehicle().engine.idleRpm, MaxRpm);
            // Below idle rpm the rumble is stopped instead of being played at a low value.
            if (rpm >= dynamicsController.GetVehicle().engine.idleRpm) output.PlayRumble(0, rpm01);
            else output.StopRumble();
        }
    }
}
