namespace BRALADOR.Common.Messaging.Messages
{
    /// <summary>
    /// Tells whether expert mode is on; MessageData is a bool.
    /// </summary>
    public class ControlExpertModeVisibility : CallbackMessage<object>
    {
        /// <summary>
        /// Data carried by the message.
        /// </summary>
        public object MessageData { get; set; }
    }
}
