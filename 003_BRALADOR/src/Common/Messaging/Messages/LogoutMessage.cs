namespace BRALADOR.Common.Messaging.Messages
{
    /// <summary>
    /// Logout message.
    /// </summary>
    public class LogoutMessage : CallbackMessage<object>
    {
        /// <summary>
        /// Data carried by the message.
        /// </summary>
        public object MessageData { get; set; }
    }
}
