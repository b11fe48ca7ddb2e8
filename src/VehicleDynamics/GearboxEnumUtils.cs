/*
 * Converts between the local automatic gear mode and the physics gearbox's AutomaticGear letters
 * in both directions. Park, Reverse, Neutral, Drive and Low map letter for letter, and everything
 * else ends up as M or Manual.
 */
using VehiclePhysics;

namespace VehicleDynamics
{
    public enum AutomaticGearMode
    {
        Manual,
        Park,
        Reverse,
        Neutral,
        Drive,
        Low
    }

    public static class GearboxEnumUtils
    {
        public static Gearbox.AutomaticGear ToVPAutomaticGear(AutomaticGearMode mode)
        {
            switch (mode)
            {
                case AutomaticGearMode.Park: return Gearbox.AutomaticGear.P;
                case AutomaticGearMode.Reverse: return Gearbox.AutomaticGear.R;
                case AutomaticGearMode.Neutral: return Gearbox.AutomaticGear.N;
                case AutomaticGearMode.Drive: return Gearbox.AutomaticGear.D;
                case AutomaticGearMode.Low: return Gearbox.AutomaticGear.L;
                // Manual, and any int cast to the enum outside its named values, gives M.
                default: return Gearbox.AutomaticGear.M;
            }
        }

        /// <summary>
        /// Takes an int and casts it, so M and any value with no named letter give Manual; Manual
        /// therefore round-trips through M.
        /// </summary>
        public static AutomaticGearMode FromVPAutomaticGear(int automaticGear)
        {
            switch ((Gearbox.AutomaticGear)automaticGear)
            {
                case Gearbox.AutomaticGear.P: return AutomaticGearMode.Park;
                case Gearbox.AutomaticGear.R: return AutomaticGearMode.Reverse;
                case Gearbox.AutomaticGear.N: return AutomaticGearMode.Neutral;
                case Gearbox.AutomaticGear.D: return AutomaticGearMode.Drive;
                case Gearbox.AutomaticGear.L: return AutomaticGearMode.Low;
                default: return AutomaticGearMode.Manual;
            }
        }
    }
}
