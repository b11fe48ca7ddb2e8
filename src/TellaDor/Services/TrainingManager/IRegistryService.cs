namespace TellaDor.Services
{
    /// <summary>
    /// Access to the machine's registry settings.
    /// </summary>
    public interface IRegistryService
    {
    }
}
