using System;
using Rewired;

namespace TellaDor.Services
{
    public interface IInputService : IService
    {
        float GetAxis(int actionId);

        bool GetButton(int actionId);

        bool GetButtonDown(int actionId);

        void SubscribeButtonPressed(Action<InputEventData> handler, int actionId);

        void UnsubscribeButtonPressed(Action<InputEventData> handler, int actionId);

        void SubscribeButtonReleased(Action<InputEventData> handler, int actionId);

        void UnsubscribeButtonReleased(Action<InputEventData> handler, int actionId);
    }
}
