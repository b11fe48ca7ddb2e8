/*
 * Copies ground material data. Copy builds a new GroundMaterial; when parent is given, each
 * component reference is replaced by the component under parent with the same name, or by null if
 * none is found. CopyTo writes every field into an existing material and keeps the same component
 * references. The ExtendedGroundMaterial overloads copy the name, physic material, rough and a new
 * weather list filled with new entries, so the two materials never share weather objects.
 */
using UnityEngine;
using VehiclePhysics;

namespace VehicleDynamics
{
    public static class GroundUtils
    {
        public static GroundMaterial Copy(GroundMaterial original, Transform parent = null) // parent: Place to find the references of VPGround[...] comps in the original
        {
            return new GroundMaterial()
            {
                grip = original.grip,
                drag = original.drag,
                marksRenderer = GetEquivalentComponent(original.marksRenderer, parent),
                particleEmitter = GetEquivalentComponent(original.particleEmitter, parent),
                rumbleEffect = GetEquivalentComponent(original.rumbleEffect, parent),
                physicMaterial = original.physicMaterial,
                surfaceType = original.surfaceType
            };
        }

        public static void CopyTo(GroundMaterial origin, GroundMaterial destination)
        {
            destination.grip = origin.grip;
            destination.drag = origin.drag;
            destination.marksRenderer = origin.marksRenderer;
            destination.particleEmitter = origin.particleEmitter;
            destination.rumbleEffect = origin.rumbleEffect;
            destination.physicMaterial = origin.physicMaterial;
            destination.surfaceType = origin.surfaceType;
        }
        /// <summary>
        /// With no parent the original reference is returned. Otherwise the search includes
        /// inactive children and returns the first component whose GameObject name matches.
        /// </summary>
        static T GetEquivalentComponent<T>(T component, Transform parent) where T : Component
        {
            if (component == null)
            {
                return null;
            }

            if (parent == null)
            {
                return component;
            }

            var otherComponents = parent.GetComponentsInChildren<T>(true);
            foreach (var c in otherComponents)
            {
                if (c.name == component.name)
                {
                    return c;
                }
            }
            return null;
        }

        public static ExtendedGroundMaterial Copy(ExtendedGroundMaterial original)
        {
            // Only name, physicMaterial, rough and weathers are copied, so every other field of
            // the new instance keeps its default value.
            ExtendedGroundMaterial newInstance = new ExtendedGroundMaterial();
            CopyTo(original, newInstance);
            return newInstance;
        }

        public static void CopyTo(ExtendedGroundMaterial origin, ExtendedGroundMaterial destination)
        {
            destination.name = origin.name;
            destination.physicMaterial = origin.physicMaterial;
            destination.rough = origin.rough;
            // The destination's existing list is replaced, not merged; each entry is rebuilt from
            // its grip, drag and weather.
            destination.weathers = new System.Collections.Generic.List<WeatherGroundMaterialData>(); 
            foreach (var originItem in origin.weathers)
            {
                WeatherGroundMaterialData item = new WeatherGroundMaterialData();
                item.drag = originItem.drag;
                item.grip = originItem.grip;
                item.weather = originItem.weather;
                destination.weathers.Add(item); 
            }
        }
    }
}
