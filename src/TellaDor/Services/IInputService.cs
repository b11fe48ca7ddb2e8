/*
 * Input contract keyed by Rewired action id: polled axis and button state, plus handlers fired
 * when a button is just pressed or just released.
 */
using System;
using Rewired;

namespace TellaDor.Services
{
    public interface IInputService : IService
    {
        float GetAxis(int actionId);

        bool GetButton(int actionId);

        bool GetButtonDown(int actionId);

        void SubscribeButtonPressed(Action<InputActionEventData> handler, int actionId);

        void UnsubscribeButtonPressed(Action<InputActionEventData> handler, int actionId);

        void SubscribeButtonReleased(Action<InputActionEventData> handler, int actionId);

        void UnsubscribeButtonReleased(Action<InputActionEventData> handler, int actionId);
    }
}
