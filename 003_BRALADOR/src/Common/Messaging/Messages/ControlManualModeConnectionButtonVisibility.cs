namespace BRALADOR.Common.Messaging.Messages
{
    /// <summary>
    /// Tells whether the manual connection button is shown; MessageData is a bool.
    /// </summary>
    public class ControlManualModeConnectionButtonVisibility : CallbackMessage<object>
    {
        /// <summary>
        /// Data carried by the message.
        /// </summary>
        public object MessageData { get; set; }
    }
}
