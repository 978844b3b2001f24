namespace BRALADOR.Common.Messaging.Messages
{
    /// <summary>
    /// About box message for opening about box message.
    /// </summary>
    public class AboutBoxMessage : CallbackMessage<object>
    {
        /// <summary>
        /// Data carried by the message.
        /// </summary>
        public object MessageData { get; set; }
    }
}
