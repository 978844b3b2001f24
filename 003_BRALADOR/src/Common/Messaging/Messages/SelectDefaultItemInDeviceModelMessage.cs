namespace BRALADOR.Common.Messaging.Messages
{
    /// <summary>
    /// Asks the device navigation to select its default menu.
    /// </summary>
    public class SelectDefaultItemInDeviceModelMessage : CallbackMessage<object>
    {
        /// <summary>
        /// Data carried by the message.
        /// </summary>
        public object MessageData { get; set; }
    }
}
