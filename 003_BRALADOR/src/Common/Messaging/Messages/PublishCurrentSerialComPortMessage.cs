namespace BRALADOR.Common.Messaging.Messages
{
    /// <summary>
    /// Message for updating COM port.
    /// </summary>
    public class PublishCurrentSerialComPortMessage : CallbackMessage<object>
    {
        /// <summary>
        /// Data carried by the message.
        /// </summary>
        public object MessageData { get; set; }
    }
}
