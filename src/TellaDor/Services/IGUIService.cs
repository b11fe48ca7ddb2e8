/*
 * Contract for a service that hides every HUD screen.
 */
namespace TellaDor.Services
{
    public interface IGUIService
    {
        void HideAllScreens();
    }
}
