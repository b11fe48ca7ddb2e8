namespace TellaDor.HUD
{
    public interface ICanShowMessages
    {
        void ShowMessage();
        void ShowMessage(string message);
        void ShowMessage(IHUDMessage message);
        void HideMessage();
        void HideMessage(IHUDMessage message);
    }
}
