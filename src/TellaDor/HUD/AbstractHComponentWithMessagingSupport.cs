/*
 * Adds message hooks to a HUD component: subclasses must implement ShowMessage(IHUDMessage), and
 * the other ShowMessage and HideMessage overloads are empty virtual defaults they may override.
 */
namespace TellaDor.HUD
{
    public abstract class AbstractHComponentWithMessagingSupport : AbstractHComponent, ICanShowMessages
    {
        public abstract void ShowMessage(IHUDMessage message);

        public virtual void ShowMessage()
        {
        }
        public virtual void ShowMessage(string message)
        {
        }

        public virtual void HideMessage()
        {
        }

        public virtual void HideMessage(IHUDMessage message)
        {
        }
    }
}
