using TellaDor.Configuration;
using Zenject;

/// <summary>
/// Base of the project's installers: the product configuration and the optional custom
/// services definition.
/// </summary>
public abstract class JALTALORMonoInstaller : MonoInstaller
{
    public static IConfiguration Configuration { get; set; }

    public static ServicesDefinition CustomServicesDefinition(DiContainer container)
    {
        return container.TryResolve<ServicesDefinition>();
    }
}
