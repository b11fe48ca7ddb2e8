namespace VehicleDynamics.Input
{
    /// <summary>
    /// Rewired action ids of the simulator's input map that the input modules take by default;
    /// the type the action-id fields offer their choices from.
    /// </summary>
    public static class RewiredActions
    {
        public const int Brake = 228;
        public const int Key1 = 236;
        public const int Key2 = 237;
    }
}
