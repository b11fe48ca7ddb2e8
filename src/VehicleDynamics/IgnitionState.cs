namespace VehicleDynamics
{
    /// <summary>
    /// Off: no ignition yet; O, I, II: the key positions (II starts the engine).
    /// </summary>
    public enum IgnitionState
    {
        Off,
        O,
        I,
        II
    }
}
