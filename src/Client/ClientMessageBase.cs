namespace Shared.Model.Messages.Client
{
    /// <summary>
    /// Base of the messages that the client sends; it keeps MessageBase's layout as it is.
    /// </summary>
    public class ClientMessageBase : MessageBase
    {
    }
}
