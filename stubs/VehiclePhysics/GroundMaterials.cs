// Stand-in for the vehicle physics engine's ground materials: the surface properties and the manager that
// finds the material of a physic material.
using System;
using UnityEngine;

namespace VehiclePhysics
{
    [Serializable]
    public class GroundMaterial
    {
        public enum SurfaceType { Hard, Soft }

        public PhysicMaterial physicMaterial;
        public float grip = 1.0f;
        public float drag;
        public VPGroundMarksRenderer marksRenderer;
        public VPGroundParticleEmitter particleEmitter;
        public VPGroundRumbleEffect rumbleEffect;
        public SurfaceType surfaceType = SurfaceType.Hard;
        public object customData;
    }

    public struct GroundMaterialHit
    {
        public PhysicMaterial physicMaterial;
    }

    public class VPGroundMaterialManager : MonoBehaviour
    {
        public GroundMaterial[] groundMaterials = new GroundMaterial[0];

        public GroundMaterial GetGroundMaterial(VehicleBase vehicle, GroundMaterialHit groundHit)
        {
            foreach (var gm in groundMaterials)
            {
                if (gm != null && gm.physicMaterial == groundHit.physicMaterial)
                    return gm;
            }
            return null;
        }
    }

    public class VPGroundMarksRenderer : MonoBehaviour { }

    public class VPGroundParticleEmitter : MonoBehaviour { }

    public class VPGroundRumbleEffect : MonoBehaviour { }
}
