namespace BRALADOR.Common.Messaging.Messages
{
    /// <summary>
    /// Asks the main window to restart the program.
    /// </summary>
    public class RestartToolMessage : CallbackMessage<object>
    {
        /// <summary>
        /// Data carried by the message.
        /// </summary>
        public object MessageData { get; set; }
    }
}
