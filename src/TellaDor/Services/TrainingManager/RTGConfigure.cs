namespace TellaDor.Services.TrainingManager
{
    /// <summary>
    /// Marks the gizmo setup of the editor scene as done.
    /// </summary>
    public static class RTGConfigure
    {
        public static bool Configured { get; private set; }

        public static void ConfigureRTG()
        {
            Configured = true;
        }
    }
}
