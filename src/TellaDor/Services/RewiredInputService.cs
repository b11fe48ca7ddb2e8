/*
 * Wraps a named Rewired player behind the input contract. Initialize runs from Awake and then
 * every frame until it succeeds, so readiness is reported once, whenever Rewired and the player
 * become available. Until then the queries return zero or false, and subscribe and unsubscribe
 * calls do nothing.
 */
using System;
using Rewired;
using UnityEngine;

namespace TellaDor.Services
{
    /// <summary>
    /// Input service over one Rewired player; ready once Rewired is ready and the player is found.
    /// </summary>
    public class RewiredInputService : MonoBehaviour, IInputService
    {
        /// <summary>
        /// Name of the Rewired player to look up; set in the inspector.
        /// </summary>
        [SerializeField] private string playerName = "Player0";

        private Player player;

        public bool IsServiceReady { get; private set; }
        public event ServiceReady OnServiceReady;

        private void Awake()
        {
            Initialize();
        }

        private void Update()
        {
            Initialize();
        }

        public void Initialize()
        {
            // Returning once ready keeps OnServiceReady to a single raise; GetPlayer is not called
            // until Rewired reports ready.
            if (IsServiceReady || !ReInput.isReady)
            {
                return;
            }
            player = ReInput.players.GetPlayer(playerName);
            if (player == null)
            {
                return;
            }
            IsServiceReady = true;
            OnServiceReady?.Invoke(this);
        }

        public float GetAxis(int actionId) => player != null ? player.GetAxis(actionId) : 0f;

        public bool GetButton(int actionId) => player != null && player.GetButton(actionId);

        public bool GetButtonDown(int actionId) => player != null && player.GetButtonDown(actionId);

        /// <summary>
        /// A handler passed while the player is null is dropped, not queued, so subscriptions
        /// belong after OnServiceReady.
        /// </summary>
        public void SubscribeButtonPressed(Action<InputActionEventData> handler, int actionId)
        {
            player?.AddInputEventDelegate(handler, UpdateLoopType.Update, InputActionEventType.ButtonJustPressed, actionId);
        }

        public void UnsubscribeButtonPressed(Action<InputActionEventData> handler, int actionId)
        {
            player?.RemoveInputEventDelegate(handler, UpdateLoopType.Update, InputActionEventType.ButtonJustPressed, actionId);
        }

        public void SubscribeButtonReleased(Action<InputActionEventData> handler, int actionId)
        {
            player?.AddInputEventDelegate(handler, UpdateLoopType.Update, InputActionEventType.ButtonJustReleased, actionId);
        }

        public void UnsubscribeButtonReleased(Action<InputActionEventData> handler, int actionId)
        {
            player?.RemoveInputEventDelegate(handler, UpdateLoopType.Update, InputActionEventType.ButtonJustReleased, actionId);
        }
    }
}
