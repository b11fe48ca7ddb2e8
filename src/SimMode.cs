/// <summary>
/// How the simulation runs: live or replaying a recorded session.
/// </summary>
public static class SimMode
{
    public static bool ReplayMode { get; set; }

    public static bool IsReplayMode()
    {
        return ReplayMode;
    }
}
