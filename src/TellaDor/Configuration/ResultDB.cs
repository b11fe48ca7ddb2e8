/*
 * Declares ResultDB, a class with no members of its own.
 */
namespace TellaDor.Configuration
{
    public class ResultDB
    {
    }
}
