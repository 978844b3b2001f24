namespace BRALADOR.Common.Messaging.Messages
{
    /// <summary>
    /// Message class for handling opening current communications.
    /// </summary>
    public class OpenDeviceModelMessage : CallbackMessage<object>
    {
        /// <summary>
        /// Data carried by the message.
        /// </summary>
        public object MessageData { get; set; }
    }
}
