// Stand-in for the Babel rig driver's input layer: the rig's signals read by name from the driver values the
// host sets; a button signal counts as pressed above half scale.
public enum BabelSignal
{
    Throttle,
    FrontBrake,
    RearBrake,
    Steer,
    HBToque,
    Ignition
}

namespace BabelSystem.LowLevel
{
    public static class BabelInput
    {
        public enum InitStatusCode
        {
            ConfigError = -2,
            Started = 1
        }

        public static bool IsStartCodeValid(int code) { return code > 0; }

        public static float GetRawValue(BabelSignal signal)
        {
            return JALTALORBabel.getValue_JALTALORBabel(signal.ToString());
        }

        public static bool GetButtonValue(BabelSignal signal) { return GetRawValue(signal) > 0.5f; }
    }
}
