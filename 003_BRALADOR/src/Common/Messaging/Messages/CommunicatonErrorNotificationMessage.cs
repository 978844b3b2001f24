namespace BRALADOR.Common.Messaging.Messages
{
    /// <summary>
    /// Tells that the communication with the device failed; MessageData is the text to show.
    /// </summary>
    public class CommunicatonErrorNotificationMessage : CallbackMessage<object>
    {
        /// <summary>
        /// Data carried by the message.
        /// </summary>
        public object MessageData { get; set; }
    }
}
