namespace TellaDor.Services
{
    /// <summary>
    /// The registry access of the editor scene; the editor reads no registry setting yet.
    /// </summary>
    public class RegistryService : IRegistryService
    {
    }
}
