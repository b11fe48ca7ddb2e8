/*
 * Holds one weather preset for a ground material: a grip range from grip.x to grip.y chosen by
 * intensity, and a fixed drag. GetGrip interpolates linearly, with Mathf.Lerp clamping intensity
 * to 0..1. Example: grip (0.4, 0.8) at intensity 0.25 gives 0.5. The overload with no argument
 * uses 0.5.
 */
using System;
using UnityEngine;
using VehiclePhysics;
using TellaDor.Component;
using TellaDor.Services;

namespace VehicleDynamics
{
    [Serializable]
    public class WeatherGroundMaterialData
    {
        public enum Weather
        {
            Dry,
            Wet,
            Snowy,
            Icy,
            Snow15,
            Snow30,
            Snow40,
            Chains,
            Aquaplaning
        }

        public Weather weather;
        [Vector2Range(0, 1, standarizeX: true)]
        public Vector2 grip = Vector2.one;
        [Range(0, 10)]
        public float drag;

        public float GetGrip()
        {
            return GetGrip(0.5f);
        }

        public float GetGrip(float intensity)
        {
            return Mathf.Lerp(grip.x, grip.y, intensity);
        }

        public float GetDrag()
        {
            return drag;
        }
    }
}
