using UnityEngine.Networking;

namespace TellaDor.Services.Network.Messages
{
    /// <summary>
    /// Base of the project's network messages.
    /// </summary>
    public class BaseNetMessage : MessageBase
    {
    }
}
