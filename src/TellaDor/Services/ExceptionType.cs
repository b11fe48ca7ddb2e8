/*
 * Error codes passed with a service initialization failure.
 */
namespace TellaDor.Services
{
    public static class ExceptionType
    {
        public const int ELEMENT_INSTANCED_TWICE = 19;
    }
}
