namespace BRALADOR.Common.Messaging.Messages
{
    /// <summary>
    /// Message class for updating all visibility conditions.
    /// </summary>
    public class UpdateVisibilityConditions : CallbackMessage<object>
    {
        /// <summary>
        /// Data carried by the message.
        /// </summary>
        public object MessageData { get; set; }
    }
}
