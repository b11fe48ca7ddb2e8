namespace TellaDor.SimulatorModes
{
    /// <summary>
    /// Which simulator mode (student or instructor station) this program runs in.
    /// </summary>
    public interface ISimulatorModes
    {
    }
}
