// Stand-in for the vehicle physics engine's common tools: inertia settings, math helpers and rotation binding.
using System;
using UnityEngine;

namespace EdyCommonTools
{
    public class Inertia
    {
        [Serializable]
        public class Settings
        {
            public Vector3 inertiaTensor = Vector3.one;
        }

        public Settings settings = new Settings();
    }

    public static class MathUtility
    {
        public static float FastAbs(float value) { return value < 0.0f ? -value : value; }
    }

    public class BindLocalRotation : MonoBehaviour
    {
        public Transform[] targets = new Transform[0];

        void LateUpdate()
        {
            foreach (var t in targets)
            {
                if (t != null)
                    t.localRotation = transform.localRotation;
            }
        }
    }
}
