/// <summary>
/// A zone of the scenery where cargo can be unloaded.
/// </summary>
public class UnloadZoneContainer
{
}
