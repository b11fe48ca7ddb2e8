/*
 * Four billboard choices for the instructor, NONE among them.
 */
using TellaDor.SimulationManager;
using TellaDor.Services;

namespace TellaDor.Configuration {
    public enum InstructorBillboard {
        NONE,
        ST,
        SC,
        SENAT
    }
}
