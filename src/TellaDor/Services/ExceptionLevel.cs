/*
 * Severity levels passed with a service initialization failure.
 */
namespace TellaDor.Services
{
    public static class ExceptionLevel
    {
        public const int ABORT_EXERCISE = 1;
    }
}
