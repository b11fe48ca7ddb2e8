using System;
using System.Collections.Generic;
using TellaDor.Services.Network.Messages;

namespace TellaDor.Services.Network
{
    /// <summary>
    /// In-process message passing: every instance is one peer of the same server. A message of a
    /// type registered as broadcast-others reaches the client handlers of the other peers; any
    /// other message reaches the client handlers of every peer. Disposing leaves the server.
    /// </summary>
    public class NetworkMessageService : INetworkMessageService, IDisposable
    {
        private static readonly List<NetworkMessageService> peers = new List<NetworkMessageService>();
        private static readonly HashSet<NetMessageType> broadcastOthers = new HashSet<NetMessageType>();

        private readonly List<KeyValuePair<NetworkMessageID, Action<BaseNetMessage>>> handlers =
            new List<KeyValuePair<NetworkMessageID, Action<BaseNetMessage>>>();

        public NetworkMessageService()
        {
            peers.Add(this);
        }

        public void Dispose()
        {
            peers.Remove(this);
        }

        public void ClientSendMessageToServer(NetMessageType type, BaseNetMessage message)
        {
            foreach (NetworkMessageService peer in peers.ToArray())
            {
                if (peer != this || !broadcastOthers.Contains(type))
                {
                    peer.Receive(type, message);
                }
            }
        }

        public void RegisterServerBroadcastOthers<T>(NetMessageType type) where T : BaseNetMessage, new()
        {
            broadcastOthers.Add(type);
        }

        public NetworkMessageID RegisterClientMessageHandler<T>(NetMessageType type, Action<BaseNetMessage> handler) where T : BaseNetMessage, new()
        {
            NetworkMessageID id = new NetworkMessageID(type);
            handlers.Add(new KeyValuePair<NetworkMessageID, Action<BaseNetMessage>>(id, handler));
            return id;
        }

        private void Receive(NetMessageType type, BaseNetMessage message)
        {
            foreach (var handler in handlers.ToArray())
            {
                if (handler.Key.Type == type)
                {
                    handler.Value(message);
                }
            }
        }
    }
}
