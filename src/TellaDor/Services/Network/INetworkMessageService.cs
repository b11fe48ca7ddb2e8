/*
 * Message contract: clients send typed messages to the server, the server can rebroadcast chosen
 * types to other clients, and clients register typed handlers.
 */
using System;
using TellaDor.Services.Network.Messages;

namespace TellaDor.Services.Network
{
    public interface INetworkMessageService
    {
        void ClientSendMessageToServer(NetMessageType type, BaseNetMessage message);

        void RegisterServerBroadcastOthers<T>(NetMessageType type) where T : BaseNetMessage, new();

        NetworkMessageID RegisterClientMessageHandler<T>(NetMessageType type, Action<BaseNetMessage> handler) where T : BaseNetMessage, new();
    }
}
