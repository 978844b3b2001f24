namespace BRALADOR.Common.Messaging.Messages
{
    /// <summary>
    /// Message class for handling SaveCommunicationData.
    /// </summary>
    public class CommunicationDataMessage : CallbackMessage<object>
    {
        /// <summary>
        /// Data carried by the message.
        /// </summary>
        public object MessageData { get; set; }
    }
}
