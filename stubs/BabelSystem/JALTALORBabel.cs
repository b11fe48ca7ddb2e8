// Stand-in for the Babel rig driver's entry points (the rig is not available here): it keeps the status and
// signal values the host sets and records what the scripts send to the handlebar and the platform.
using System.Collections.Generic;

namespace BabelSystem.LowLevel
{
    public static class JALTALORBabel
    {
        public static int StartResult { get; set; } = (int)BabelInput.InitStatusCode.Started;
        public static int Status { get; set; }
        public static string ConfigPath { get; private set; }
        public static int StartCount { get; private set; }
        public static int CloseCount { get; private set; }
        public static Dictionary<string, float> Values { get; } = new Dictionary<string, float>();
        public static int FfbActive { get; private set; }
        public static float FfbStrength { get; private set; }
        public static float FfbSpeed { get; private set; }
        public static float FfbSteeringPosition { get; private set; }

        public static void Reset()
        {
            StartResult = (int)BabelInput.InitStatusCode.Started;
            Status = 0;
            ConfigPath = null;
            StartCount = CloseCount = FfbActive = 0;
            Values.Clear();
            FfbStrength = FfbSpeed = FfbSteeringPosition = 0f;
            Native.Reset();
        }

        public static int getStatus_JALTALORBabel() { return Status; }

        public static int start_JALTALORBabel2(string configPath, string arg1, string arg2)
        {
            StartCount++;
            ConfigPath = configPath;
            Status = StartResult;
            return StartResult;
        }

        public static void close_JALTALORBabel()
        {
            CloseCount++;
            Status = 0;
        }

        public static float getValue_JALTALORBabel(string signalName)
        {
            float value;
            return Values.TryGetValue(signalName, out value) ? value : 0f;
        }

        public static void FFB_setActive(int active) { FfbActive = active; }
        public static void FFB_setStrongness(float strength) { FfbStrength = strength; }
        public static void FFB_setSpeed(float speed) { FfbSpeed = speed; }
        public static void FFB_updateSteeringPosition(float position) { FfbSteeringPosition = position; }

        public static void MP_sendCommand(int command)
        {
            Native.Parameters[0] = command;
        }
    }
}
