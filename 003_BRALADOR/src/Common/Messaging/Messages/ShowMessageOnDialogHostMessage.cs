namespace BRALADOR.Common.Messaging.Messages
{
    /// <summary>
    /// Asks the main window to show a text in its dialog; MessageData is the text.
    /// </summary>
    public class ShowMessageOnDialogHostMessage : CallbackMessage<object>
    {
        /// <summary>
        /// Data carried by the message.
        /// </summary>
        public object MessageData { get; set; }
    }
}
