/*
 * Loads the motorbike tuning from a JSON file into the live dynamics, lean, handlebar, fall-off
 * and camber components. LoadFromJSON parses the whole file into MotorcycleFileSettings. It then
 * copies each field onto the matching component member in groups: steering and lean, handlebar,
 * camber, fall-off checks, engine and brakes. Every component passed in must be non-null, because
 * each one is written without a check.
 */
using System;
using System.IO;
using SMB_Adv.Dynamics;
using UnityEngine;
using VehicleDynamics;
using VehiclePhysics;

namespace TellaDor.Vehicles
{
    /// <summary>
    /// The motorbike's tuning values as kept in a JSON settings file.
    /// </summary>
    public static class MotorcycleFileSettingsUtils
    {
        /// <summary>
        /// Serializable with public fields, so JsonUtility maps each JSON key to the field of the
        /// same name. Renaming a field makes older files load that value as its default.
        /// </summary>
        [Serializable]
        public class MotorcycleFileSettings
        {
            public float maxSteerAngle;
            public bool allowBodyRoll;
            public bool allowMotorbikeRoll;
            public bool allowPlatformMovement;
            public float maxRollReferenceToNormalize;
            public float maxPitchReferenceToNormalize;
            public float dzBodyRoll;
            public float bodyRollBias;
            public bool allowAutosteering;
            public float dzhbAutosteering;
            public float autosteeringBias;
            public AnimationCurve curveAutosteeringPerMotorbikeRoll;
            public AnimationCurve curveHandlebarHardnessPerSpeed;
            public float biasHandlerHardnessPerSpeed;
            public bool allowCamberForce;
            public float forceBias;
            public bool brakesFallOff;
            public bool brakesLowGripFallOff;
            public bool collisionFallOff;
            public bool handlebarFallOff;
            public bool leanFallOff;
            public float startingSpeedForHandlerbarFallOff;
            public float handlerbarDeadZoneFallOff;
            public float idleRPM;
            public float idleRPMTorque;
            public float peakRPM;
            public float peakRPMTorque;
            public float maxRPM;
            public float frontBrakes;
            public float rearBrakes;
        }

        /// <summary>
        /// Reads the file and puts its values into the live components. The single braking flag
        /// drives both the front and the rear brake checks.
        /// </summary>
        public static void LoadFromJSON(string fullpath, VPTwoWheelController vp, LeanController leanController,
            HandlebarController handlebarController, FallOffGenerator fallOffGenerator, CamberForceController camberForceController)
        {
            // Parsing happens before any assignment, so a missing file or malformed JSON throws
            // here and leaves every component unchanged. A number or flag key absent from the file
            // is still written, as 0 or false.
            MotorcycleFileSettings s = JsonUtility.FromJson<MotorcycleFileSettings>(File.ReadAllText(fullpath));

            vp.maxSteerAngle = s.maxSteerAngle;
            leanController.allowBodyRoll = s.allowBodyRoll;
            leanController.allowMotorbikeRoll = s.allowMotorbikeRoll;
            leanController.allowPlatformMovement = s.allowPlatformMovement;
            leanController.MaxRollReferenceToNormalize = s.maxRollReferenceToNormalize;
            leanController.MaxPitchReferenceToNormalize = s.maxPitchReferenceToNormalize;
            leanController.DZBodyRoll = s.dzBodyRoll;
            // File keys and component members differ in spelling here and on the handlebar
            // hardness bias, so a rename must be made on each side separately.
            leanController.bodyRolBias = s.bodyRollBias;
            handlebarController.allowAutosteering = s.allowAutosteering;
            handlebarController.DZHBAutosteering = s.dzhbAutosteering;
            handlebarController.autosteeringBias = s.autosteeringBias;
            handlebarController.curveAutosteeringPerMotorbikeRoll = s.curveAutosteeringPerMotorbikeRoll;
            handlebarController.curveHandlebarHardnessPerSpeed = s.curveHandlebarHardnessPerSpeed;
            handlebarController.biasHandlebarHardnessPerSpeed = s.biasHandlerHardnessPerSpeed;
            camberForceController.allowCamberForce = s.allowCamberForce;
            camberForceController.forceBias = s.forceBias;

            fallOffGenerator.checkFrontBrake = s.brakesFallOff;
            fallOffGenerator.checkRearBrake = s.brakesFallOff;
            fallOffGenerator.checkBrakesWithLowGrip = s.brakesLowGripFallOff;
            fallOffGenerator.checkCollision = s.collisionFallOff;
            fallOffGenerator.checkHandlebar = s.handlebarFallOff;
            fallOffGenerator.checkLean = s.leanFallOff;
            fallOffGenerator.startingSpeedForHandlerbarFallOff = s.startingSpeedForHandlerbarFallOff;
            fallOffGenerator.handlerbarDeadZoneFallOff = s.handlerbarDeadZoneFallOff;

            // RPM and torque values are copied as read, with no ordering check between idle, peak
            // and max.
            vp.engine.idleRpm = s.idleRPM;
            vp.engine.idleRpmTorque = s.idleRPMTorque;
            vp.engine.peakRpm = s.peakRPM;
            vp.engine.peakRpmTorque = s.peakRPMTorque;
            vp.engine.maxRpm = s.maxRPM;

            // frontBrakes sets the main brake torque and rearBrakes the handbrake torque, matching
            // MotorcycleBrakesComponent, which sends the rear lever to the Handbrake input.
            vp.brakes.maxBrakeTorque = s.frontBrakes;
            vp.brakes.handbrakeTorque = s.rearBrakes;
        }
    }
}
