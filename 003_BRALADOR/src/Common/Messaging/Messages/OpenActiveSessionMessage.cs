namespace BRALADOR.Common.Messaging.Messages
{
    /// <summary>
    /// Asks the main window to show the active device session again.
    /// </summary>
    public class OpenActiveSessionMessage : CallbackMessage<object>
    {
        /// <summary>
        /// Data carried by the message.
        /// </summary>
        public object MessageData { get; set; }
    }
}
