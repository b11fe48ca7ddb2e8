/*
 * Gives each sound-engine event and parameter one shared AudioID built from its name string, so
 * callers use these fields instead of typing names. Event holds the play events, with on and off
 * pairs for the indicators, the snowplough and the stabilizer; Parameters holds the master volume.
 */
namespace TellaDor.Services.Audio
{
    /// <summary>
    /// The sound engine's events and parameters, by name.
    /// </summary>
    public static class AudioConstants
    {
        public static class Event
        {
            public static readonly AudioID Air_Brake = new AudioID("Air_Brake");
            public static readonly AudioID Belt_On = new AudioID("Belt_On");
            public static readonly AudioID Indicadores_On = new AudioID("Indicadores_On");
            public static readonly AudioID Indicadores_Off = new AudioID("Indicadores_Off");
            public static readonly AudioID Snowplough_On = new AudioID("Snowplough_On");
            public static readonly AudioID Snowplough_Off = new AudioID("Snowplough_Off");
            public static readonly AudioID Stabilizer_On = new AudioID("Stabilizer_On");
            public static readonly AudioID Stabilizer_Off = new AudioID("Stabilizer_Off");
        }

        public static class Parameters
        {
            public static readonly AudioID MasterVolume = new AudioID("MasterVolume");
        }
    }
}
