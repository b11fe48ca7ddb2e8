namespace TellaDor {
    /// <summary>
    /// The load cycles of one machine during an exercise, as reported in the exercise result.
    /// </summary>
    public class MachineryCargoCycle {
    }
}
