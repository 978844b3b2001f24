namespace BRALADOR.Common.Messaging.Messages
{
    /// <summary>
    /// Communication status message
    /// </summary>
    public class CommunicationStatusMessage : CallbackMessage<object>
    {
        /// <summary>
        /// Data carried by the message.
        /// </summary>
        public object MessageData { get; set; }
    }
}
