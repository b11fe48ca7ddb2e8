/*
 * Holds whether the keyboard input map is on; it starts enabled.
 */
namespace TellaDor.Services
{
    public class InputMapService : IInputMapService
    {
        public bool KeyboardMapEnabled { get; private set; } = true;

        public void SetKeyboardMapEnabled(bool enabled)
        {
            KeyboardMapEnabled = enabled;
        }
    }
}
