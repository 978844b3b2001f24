namespace BRALADOR.Common.Messaging.Messages
{
    /// <summary>
    /// Notification message for updating status bar notification.
    /// </summary>
    public class StatusBarNotificationMessage : CallbackMessage<object>
    {
        /// <summary>
        /// Data carried by the message.
        /// </summary>
        public object MessageData { get; set; }
    }
}
