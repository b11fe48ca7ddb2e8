/*
 * Cargo type holding a serializable nested Settings class with no fields.
 */
using System;

namespace VehicleDynamics
{
    public class Cargo
    {
        [Serializable]
        public class Settings
        {
        }
    }
}
