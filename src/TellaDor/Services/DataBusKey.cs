/*
 * Defines the keys that name data bus values, with shared instances for ignition, engine, lights
 * and belt states.
 */
namespace TellaDor.Services
{
    /// <summary>
    /// Names a value on the data bus. Two keys with the same name are the same key.
    /// </summary>
    public class DataBusKey
    {
        public static readonly DataBusKey IgnitionKey = new DataBusKey("IgnitionKey");
        public static readonly DataBusKey EngineRunning = new DataBusKey("EngineRunning");
        public static readonly DataBusKey PositionLights = new DataBusKey("PositionLights");
        public static readonly DataBusKey BeamLights = new DataBusKey("BeamLights");
        public static readonly DataBusKey FullBeamLights = new DataBusKey("FullBeamLights");
        public static readonly DataBusKey FrontFogLights = new DataBusKey("FrontFogLights");
        public static readonly DataBusKey RearFogLights = new DataBusKey("RearFogLights");
        public static readonly DataBusKey WarningLights = new DataBusKey("WarningLights");
        public static readonly DataBusKey LeftBlinkerLights = new DataBusKey("LeftBlinkerLights");
        public static readonly DataBusKey RightBlinkerLights = new DataBusKey("RightBlinkerLights");
        public static readonly DataBusKey Belt = new DataBusKey("Belt");

        public readonly string key;

        public DataBusKey(string key)
        {
            this.key = key;
        }

        /// <summary>
        /// Equality is by key string alone, so a key built from a string, as TryRead(string) does,
        /// finds a value stored under a shared instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is DataBusKey other && other.key == key;
        }

        public override int GetHashCode()
        {
            // Hashes the same string that Equals compares, so dictionary lookups agree with
            // equality; a key whose string is null throws here.
            return key.GetHashCode();
        }
    }
}
