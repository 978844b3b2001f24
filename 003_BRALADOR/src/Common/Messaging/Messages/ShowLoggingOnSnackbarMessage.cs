namespace BRALADOR.Common.Messaging.Messages
{
    /// <summary>
    /// Context: Main window
    /// Receiving model: Other communication pad.
    /// </summary>
    public class ShowLoggingOnSnackbarMessage : CallbackMessage<object>
    {
        /// <summary>
        /// Data carried by the message.
        /// </summary>
        public object MessageData { get; set; }
    }
}
