namespace TellaDor.HUD
{
    /// <summary>
    /// Decides a dashboard's lamps from the engine state, the key state and whether any light is
    /// on. This base keeps the last state it was given.
    /// </summary>
    public class DashboardHandler
    {
        public bool IsEngineRunning { get; private set; }
        public int KeyState { get; private set; } = -1;
        public bool IsAnyLightOn { get; private set; }

        public virtual void CheckState(bool isEngineRunning, int keyState, bool isAnyLightOn)
        {
            IsEngineRunning = isEngineRunning;
            KeyState = keyState;
            IsAnyLightOn = isAnyLightOn;
        }

        public virtual void OnDestroy()
        {
        }
    }
}
