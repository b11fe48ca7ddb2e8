// Stand-in for the Babel rig driver's motion platform calls: records the platform position and rumble sent,
// and answers the platform parameters (parameter 0 is the platform status: 1 engaged, 0 parked).
namespace BabelSystem.LowLevel
{
    public static class Native
    {
        public static float[] Parameters { get; } = new float[8];
        public static float[] PlatformPosition { get; } = new float[7];
        public static int PlatformUpdates { get; private set; }
        public static bool RumblePlaying { get; private set; }
        public static int RumbleIndex { get; private set; } = -1;
        public static float RumbleIntensity { get; private set; }

        internal static void Reset()
        {
            System.Array.Clear(Parameters, 0, Parameters.Length);
            System.Array.Clear(PlatformPosition, 0, PlatformPosition.Length);
            PlatformUpdates = 0;
            RumblePlaying = false;
            RumbleIndex = -1;
            RumbleIntensity = 0f;
        }

        public static void MP_updateDynamicParameters2(float pitch, float roll, float yaw, float accX, float accY, float accZ, float angAcc)
        {
            float[] values = { pitch, roll, yaw, accX, accY, accZ, angAcc };
            values.CopyTo(PlatformPosition, 0);
            PlatformUpdates++;
        }

        public static float MP_getParameter(int index) { return Parameters[index]; }

        public static void MP_playRumble(int rumbleIndex, float intensity)
        {
            RumblePlaying = true;
            RumbleIndex = rumbleIndex;
            RumbleIntensity = intensity;
        }

        public static void MP_stopRumble()
        {
            RumblePlaying = false;
            RumbleIntensity = 0f;
        }
    }
}
