namespace TellaDor.Services.Network.Messages
{
    /// <summary>
    /// A message that carries nothing but its type, such as a request.
    /// </summary>
    public class EmptyNetMessage : BaseNetMessage
    {
    }
}
