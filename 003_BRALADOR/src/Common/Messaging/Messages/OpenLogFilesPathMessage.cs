namespace BRALADOR.Common.Messaging.Messages
{
    /// <summary>
    /// Asks to open the folder of the log files.
    /// </summary>
    public class OpenLogFilesPathMessage : CallbackMessage<object>
    {
        /// <summary>
        /// Data carried by the message.
        /// </summary>
        public object MessageData { get; set; }
    }
}
