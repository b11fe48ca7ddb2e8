using TellaDor.HUD;

namespace TellaDor.ScriptableObjects.Data.MessageData
{
    /// <summary>
    /// The message that shows the pedal indication panel.
    /// </summary>
    public class PedalIndicationMessageData : IHUDMessage
    {
    }
}
