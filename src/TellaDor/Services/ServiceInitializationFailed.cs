namespace TellaDor.Services
{
    /// <summary>
    /// errorCode is one of ExceptionType, level one of ExceptionLevel.
    /// </summary>
    public delegate void ServiceInitializationFailed(IService service, int errorCode, int level, string message);
}
