using System;
using System.Collections.Generic;
using UnityEngine;
using VehiclePhysics;

namespace VehicleDynamics
{
    /// <summary>
    /// A ground material with grip and drag per weather, applied to its base material.
    /// </summary>
    [Serializable]
    public class ExtendedGroundMaterial
    {
        public enum GroundCategory
        {
            Asphalt,
            Dirt,
            Gravel,
            Grass,
            Sand,
            Snow,
            Ice,
            Mud
        }

        public string name;
        public PhysicMaterial physicMaterial;
        public GroundCategory groundCategory;
        public bool hasRumbleEffect;
        public float rough;
        public List<WeatherGroundMaterialData> weathers = new List<WeatherGroundMaterialData>();

        private GroundMaterial baseMaterial;
        private WeatherGroundMaterialData currentData;
        private float currentIntensity = 0.5f;
        private float tirePressureOffset;

        public void Setup(GroundMaterial groundMaterial)
        {
            baseMaterial = groundMaterial;
        }

        /// <summary>
        /// Applies the entry of the weather at the intensity; a weather without entry changes
        /// nothing.
        /// </summary>
        public void SetWeather(WeatherGroundMaterialData.Weather weather, float intensity, bool chainsEnabled = false, bool changedIntensity = false)
        {
            var data = weathers?.Find(w => w.weather == weather);
            if (data == null)
            {
                return;
            }
            currentData = data;
            currentIntensity = intensity;
            Apply();
        }

        /// <summary>
        /// The offset is added to the grip of the current weather.
        /// </summary>
        public void UpdateTirePressure(float gripOffset)
        {
            tirePressureOffset = gripOffset;
            Apply();
        }

        public bool IsValid()
        {
            return physicMaterial != null && weathers != null;
        }

        private void Apply()
        {
            if (baseMaterial == null || currentData == null)
            {
                return;
            }
            baseMaterial.grip = Mathf.Max(0f, currentData.GetGrip(currentIntensity) + tirePressureOffset);
            baseMaterial.drag = currentData.GetDrag();
        }
    }
}
