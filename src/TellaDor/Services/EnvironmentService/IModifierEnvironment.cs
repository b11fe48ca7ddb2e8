namespace TellaDor.Services.EnvironmentService
{
    /// <summary>
    /// One modifier of the environment (weather, snow, wind...).
    /// </summary>
    public interface IModifierEnvironment
    {
    }
}
