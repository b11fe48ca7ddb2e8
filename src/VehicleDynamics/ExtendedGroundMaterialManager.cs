/*
 * Ties a list of extended ground materials to the base ground materials of the required
 * VPGroundMaterialManager. It switches all of them to one weather preset when the weather, snow
 * level or chains change. InitializationManager must run first: it finds the manager and, for each
 * extended material, looks up its base material by physic material. It may attach the rumble
 * effect, then calls Setup and stores the extended material in the base material's customData.
 * Snow takes precedence: while the level is not Snow0, weather and chain changes are only
 * recorded, and going back to Snow0 applies the recorded weather again.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using VehiclePhysics;
using TellaDor.Services;

namespace VehicleDynamics
{
    [RequireComponent(typeof(VPGroundMaterialManager))]
    public class ExtendedGroundMaterialManager : MonoBehaviour
    {
        [SerializeField]
        private VPGroundMaterialManager groundManager;
        private WeatherGroundMaterialData.Weather lastWeather;
        /// <summary>
        /// -1 means no weather has arrived yet; UpdateSnowLevel only reapplies the stored weather
        /// once this is 0 or more.
        /// </summary>
        private float currentWeatherIntensity = -1;
        private bool chains;
        /// <summary>
        /// Becomes true the first time Icy weather arrives and is never reset, so from then on any
        /// non-Icy weather clears the chains flag.
        /// </summary>
        private bool chainsSetted;
        private bool rumbleEffectActivated;

        public VPGroundRumbleEffect rumbleEffect;
        /// <summary>
        /// Reads through groundManager, so it depends on the serialized reference or on
        /// InitializationManager having filled it in.
        /// </summary>
        public GroundMaterial[] GroundMaterials { get { return groundManager.groundMaterials; } }
        public List<ExtendedGroundMaterial> extendedGroundMaterials;
        private WeatherGroundMaterialData.Weather currentWeather;
        private EnvironmentService.ThicknessSnowMode currentSnowLevel;

        public void InitializationManager()
        {
            if (groundManager == null)
            {
                groundManager = GetComponent<VPGroundMaterialManager>();
            }
            InitExtendedList();
        }

        private void InitExtendedList()
        {
            foreach (var item in extendedGroundMaterials)
            {
                var base_groundMaterial = GetGroundMaterial(item.physicMaterial);
                // The flag is read only here, so ActivateRumbleEffect(true) must be called before
                // InitializationManager for the effect to be attached.
                if (rumbleEffectActivated)
                {
                    if (item.hasRumbleEffect)
                    {
                        base_groundMaterial.rumbleEffect = rumbleEffect;
                    }
                }
                item.Setup(base_groundMaterial);
                // Links the base material back to its extended wrapper, so code holding only the
                // base material can reach the wrapper.
                base_groundMaterial.customData = item;
            }
        }

        public void UpdateWeather(WeatherGroundMaterialData.Weather weather, float intesity, bool changedIntensity = false)
        {
            // With snow on the ground the ground is left unchanged, but the weather and intensity
            // below are still stored, and UpdateSnowLevel applies them when the level returns to
            // Snow0.
            if(currentSnowLevel == EnvironmentService.ThicknessSnowMode.Snow0)
            {
                UpdateGoundMaterial(weather, intesity, chains, changedIntensity);
            }

            currentWeather = weather;
            currentWeatherIntensity = intesity;
            // Icy weather with chains fitted switches at once to the Chains preset (on the ground
            // only when there is no snow), and marks that chains have been offered.
            if (currentWeather == WeatherGroundMaterialData.Weather.Icy)
            {
                if (chains)
                {
                    UpdateWeatherWithChains(chains);
                }
                chainsSetted = true;
            }
            else
            {
                if (chainsSetted)
                {
                    chains = false;
                }
            }
        }

        /// <summary>
        /// Only materials whose groundCategory appears in the array get the offset; all others keep
        /// their current tire pressure state.
        /// </summary>
        public void UpdateTirePressure(float gripOffset, ExtendedGroundMaterial.GroundCategory[] groundCategories)
        {
            foreach (var item in extendedGroundMaterials)
            {
                if (groundCategories.Contains(item.groundCategory))
                {
                    item.UpdateTirePressure(gripOffset);
                }
            }
        }

        /// <summary>
        /// lastWeather is not overwritten while already in Chains, so turning chains off restores
        /// the weather that came before them. As in UpdateWeather, the ground changes only when
        /// there is no snow; otherwise the weather is just stored for the return to Snow0.
        /// </summary>
        public void UpdateWeatherWithChains(bool state)
        {
            chains = state;

            if(currentWeather != WeatherGroundMaterialData.Weather.Chains)
            {
                lastWeather = currentWeather;
            }

            if (chains)
            {
                // Turning chains on in any other weather only records the flag. Example: chains on
                // during Wet stores Wet in lastWeather. A later UpdateWeather(Icy) calls back
                // here, records Icy as lastWeather and switches to Chains, so turning chains off
                // later restores Icy.
                if (currentWeather == WeatherGroundMaterialData.Weather.Icy)
                {
                    if (currentSnowLevel == EnvironmentService.ThicknessSnowMode.Snow0)
                    {
                        UpdateGoundMaterial(WeatherGroundMaterialData.Weather.Chains, 0.5f, true);
                    }
                    currentWeather = WeatherGroundMaterialData.Weather.Chains;
                    currentWeatherIntensity = 0.5f;
                }
            }
            else
            {
                // The weather is restored at a fixed intensity of 0.5, not at the intensity it had
                // before the chains went on.
                if (currentSnowLevel == EnvironmentService.ThicknessSnowMode.Snow0)
                {
                    UpdateGoundMaterial(lastWeather, 0.5f, false);
                }
                currentWeather = lastWeather;
                currentWeatherIntensity = 0.5f;
            }
        }

        public void UpdateSnowLevel(EnvironmentService.ThicknessSnowMode snowLevel)
        {
            switch (snowLevel)
            {
                case EnvironmentService.ThicknessSnowMode.Snow0:
                    // Snow0 first resets the ground to Dry; the check below then replaces this
                    // with the stored weather if one has arrived.
                    UpdateGoundMaterial(WeatherGroundMaterialData.Weather.Dry, 0.5f);
                    break;
                case EnvironmentService.ThicknessSnowMode.Snow15:
                    UpdateGoundMaterial(WeatherGroundMaterialData.Weather.Snow15, 0.5f);
                    break;
                case EnvironmentService.ThicknessSnowMode.Snow30:
                    UpdateGoundMaterial(WeatherGroundMaterialData.Weather.Snow30, 0.5f);
                    break;
                case EnvironmentService.ThicknessSnowMode.Snow40:
                    UpdateGoundMaterial(WeatherGroundMaterialData.Weather.Snow40, 0.5f);
                    break;
                default:
                    break;
            }

            // Stored after the preset is applied, so the Snow0 check below sees the new level.
            currentSnowLevel = snowLevel;

            if (currentSnowLevel == EnvironmentService.ThicknessSnowMode.Snow0)
            {
                if(currentWeatherIntensity >= 0)
                {
                    UpdateGoundMaterial(currentWeather, currentWeatherIntensity);
                }
            }
        }

        public void UpdateGoundMaterial(WeatherGroundMaterialData.Weather weather, float intesity, bool chainsEnabled = false, bool changedIntensity = false)
        {
            foreach (var item in extendedGroundMaterials)
            {
                item.SetWeather(weather, intesity, chainsEnabled, changedIntensity);
            }
        }

        public GroundMaterial GetGroundMaterial(PhysicMaterial physicMaterial)
        {
            // The lookup passes no collider and a hit that carries only the physic material.
            return groundManager.GetGroundMaterial(null, new GroundMaterialHit() { physicMaterial = physicMaterial });
        }

        public ExtendedGroundMaterial GetExtendedGroundMaterial(PhysicMaterial physicMaterial)
        {
            // Returns null when no entry matches; if several entries share a physic material, the
            // first in list order wins.
            return extendedGroundMaterials.FirstOrDefault(w => w.physicMaterial == physicMaterial);
        }

        public ExtendedGroundMaterial GetExtendedGroundMaterial(string name)
        {
            return extendedGroundMaterials.FirstOrDefault(w => w.name == name);
        }

        public bool IsValid()
        {
            // A null list counts as valid, and so does an empty one, because TrueForAll on an
            // empty list returns true.
            return extendedGroundMaterials == null || extendedGroundMaterials.TrueForAll(w => w.IsValid());
        }

        public PhysicMaterial[] GetExistentPhysicMaterials()
        {
            // Distinct leaves one entry per physic material, so materials used by several ground
            // entries appear once.
            return GroundMaterials.Select(t => t.physicMaterial).Distinct().ToArray();
        }

        public void ActivateRumbleEffect(bool status)
        {
            rumbleEffectActivated = status;
        }
    }
}
