// Stand-in for the vehicle physics engine's building blocks: only their settings and unit constants.
using System;

namespace VehiclePhysics
{
    public class Block
    {
        public const float WToRpm = 60.0f / (2.0f * 3.14159265f);
    }

    public class Engine : Block
    {
        [Serializable]
        public class Settings
        {
            public float idleRpm = 600.0f;
            public float peakRpm = 5000.0f;
            public float maxRpm = 6000.0f;
            public float idleRpmTorque = 50.0f;
            public float peakRpmTorque = 100.0f;
        }
    }

    public class Brakes : Block
    {
        [Serializable]
        public class Settings
        {
            public float maxBrakeTorque = 1000.0f;
            public float handbrakeTorque = 1000.0f;
        }
    }

    public class Gearbox : Block
    {
        public enum Type { Manual, Automatic }

        public enum AutomaticGear { M, P, R, N, D, L }

        [Serializable]
        public class Settings
        {
            public Type type = Type.Manual;
        }
    }
}
