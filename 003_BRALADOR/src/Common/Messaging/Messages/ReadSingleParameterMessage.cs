namespace BRALADOR.Common.Messaging.Messages
{
    /// <summary>
    /// Message for reading a single parameter
    /// </summary>
    public class ReadSingleParameterMessage : CallbackMessage<object>
    {
        /// <summary>
        /// Data carried by the message.
        /// </summary>
        public object MessageData { get; set; }
    }
}
