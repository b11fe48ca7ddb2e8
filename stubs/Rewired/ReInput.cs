// Stand-in for the Rewired input system's entry point (not available here); RewiredHost is where the host sets the controller values.
using System.Collections.Generic;

namespace Rewired
{
    /// <summary>
    /// isReady starts true and stays as the host sets it, and any player id or name is accepted,
    /// whereas Rewired has only the players defined in its editor data.
    /// </summary>
    public static class ReInput
    {
        public static bool isReady { get; internal set; } = true;
        public static PlayerHelper players { get; } = new PlayerHelper();

        public sealed class PlayerHelper
        {
            private readonly List<Player> list = new List<Player>();

            // Players are made on first use, so a host needs no set-up.
            public Player GetPlayer(int playerId)
            {
                var player = list.Find(p => p.id == playerId);
                if (player == null)
                {
                    player = new Player(playerId, "Player" + playerId);
                    list.Add(player);
                }
                return player;
            }

            public Player GetPlayer(string name)
            {
                var player = list.Find(p => p.name == name);
                if (player == null)
                {
                    int id = 0;
                    while (list.Exists(p => p.id == id))
                        id++;
                    player = new Player(id, name);
                    list.Add(player);
                }
                return player;
            }

            internal void Clear() { list.Clear(); }
        }
    }

    public static class RewiredHost
    {
        public static void SetReady(bool ready) { ReInput.isReady = ready; }

        public static void SetAxis(int playerId, int actionId, float value)
        {
            ReInput.players.GetPlayer(playerId).SetValue(actionId, value);
        }

        public static void SetButton(int playerId, int actionId, bool pressed)
        {
            ReInput.players.GetPlayer(playerId).SetValue(actionId, pressed ? 1f : 0f);
        }

        public static void Reset()
        {
            ReInput.players.Clear();
            ReInput.isReady = true;
        }
    }
}
