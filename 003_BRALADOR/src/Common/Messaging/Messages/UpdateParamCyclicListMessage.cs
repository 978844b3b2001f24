namespace BRALADOR.Common.Messaging.Messages
{
    /// <summary>
    /// Notification message that is populated every time a new cyclic message is received.
    /// </summary>
    public class UpdateParamCyclicListMessage : CallbackMessage<object>
    {
        /// <summary>
        /// Data carried by the message.
        /// </summary>
        public object MessageData { get; set; }
    }
}
