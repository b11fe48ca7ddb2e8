/*
 * The two simulator modes a station can run in: student or instructor.
 */
namespace TellaDor.SimulatorModes
{
    public enum Mode
    {
        Student,
        Instructor
    }
}
