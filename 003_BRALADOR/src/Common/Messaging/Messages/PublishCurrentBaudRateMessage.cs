namespace BRALADOR.Common.Messaging.Messages
{
    /// <summary>
    /// Message class for handling baud rate.
    /// </summary>
    public class PublishCurrentBaudRateMessage : CallbackMessage<object>
    {
        /// <summary>
        /// Data carried by the message.
        /// </summary>
        public object MessageData { get; set; }
    }
}
