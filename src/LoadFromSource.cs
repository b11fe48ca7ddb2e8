/// <summary>
/// Names two sources for loading: the project itself or a bundle.
/// </summary>
public enum LoadFromSource
{
    Project,
    Bundle
}
