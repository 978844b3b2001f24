namespace BRALADOR.Common.Messaging.Messages
{
    /// <summary>
    /// Message class for restore data to device message.
    /// </summary>
    public class RestoreDataToDeviceMessage : CallbackMessage<object>
    {
        /// <summary>
        /// Data carried by the message.
        /// </summary>
        public object MessageData { get; set; }
    }
}
