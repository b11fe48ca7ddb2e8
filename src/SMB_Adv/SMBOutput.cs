/*
 * Implements the output service by forwarding each call unchanged to a rig controller. The
 * controller comes from the inspector or is found in the scene on first use.
 */
using SMB_Adv.Services;
using UnityEngine;

namespace SMB_Adv
{
    /// <summary>
    /// Hands every output value (handlebar, platform, rumble) to the SMBBabelController.
    /// </summary>
    public class SMBOutput : MonoBehaviour, IOutputService
    {
        [SerializeField] SMBBabelController babelController;

        /// <summary>
        /// Every call goes through this getter, so the lookup happens lazily on the first output
        /// call.
        /// </summary>
        SMBBabelController Babel
        {
            get
            {
                if (!babelController)
                    Init();
                return babelController;
            }
        }

        /// <summary>
        /// Finds the rig controller when none was assigned.
        /// </summary>
        public void Init()
        {
            // If no controller exists in the scene, the field stays null and the next access
            // searches again.
            if (!babelController)
                babelController = FindObjectOfType<SMBBabelController>();
        }

        public void StartFeelingOutput()
        {
            Babel.SetHBEnabled(true);
        }

        public void SetHandlebarStrength(float value)
        {
            Babel.SetHBStrength(value);
        }

        public void SetHandlebarPosition(float value)
        {
            Babel.SetHBPositon(value);
        }

        public void SendPlatformPosition(float pitch, float roll, float yaw, float accX, float accY, float accZ, float angAcc)
        {
            Babel.SendPlatformPosition(pitch, roll, yaw, accX, accY, accZ, angAcc);
        }

        public void PlayRumble(int rumbleIndex, float intensity)
        {
            Babel.PlayRumble(rumbleIndex, intensity);
        }

        public void StopRumble()
        {
            Babel.StopRumble();
        }
    }
}
