/*
 * Holds environment parameters, with a modifier enum that has no members.
 */
namespace TellaDor.Services.EnvironmentService
{
    public class EnvironmentParams
    {
        public enum TModifiers
        {
        }
    }
}
