namespace MojoSharp.Context
{
    /// <summary>
    /// The scripting context a training-manager exercise runs in.
    /// </summary>
    public class Context
    {
    }
}
