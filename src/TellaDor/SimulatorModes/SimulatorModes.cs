namespace TellaDor.SimulatorModes
{
    /// <summary>
    /// The mode this station runs in.
    /// </summary>
    public class SimulatorModes : ISimulatorModes
    {
    }
}
