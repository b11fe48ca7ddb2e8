namespace TellaDor.Services
{
    /// <summary>
    /// Switches the input maps (such as the keyboard shortcuts) on and off.
    /// </summary>
    public interface IInputMapService
    {
        void SetKeyboardMapEnabled(bool enabled);
    }
}
