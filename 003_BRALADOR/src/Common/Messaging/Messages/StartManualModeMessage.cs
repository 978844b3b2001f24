namespace BRALADOR.Common.Messaging.Messages
{
    /// <summary>
    /// Message handler for starting manual mode.
    /// </summary>
    public class StartManualModeMessage : CallbackMessage<object>
    {
        /// <summary>
        /// Data carried by the message.
        /// </summary>
        public object MessageData { get; set; }
    }
}
