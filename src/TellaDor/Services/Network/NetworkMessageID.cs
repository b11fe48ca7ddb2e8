namespace TellaDor.Services.Network
{
    /// <summary>
    /// Identifies one registered message handler.
    /// </summary>
    public class NetworkMessageID
    {
        public NetMessageType Type { get; private set; }
        public NetworkMessageID(NetMessageType type)
        {
            Type = type;
        }
    }
}
