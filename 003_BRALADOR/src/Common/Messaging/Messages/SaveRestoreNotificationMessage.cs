namespace BRALADOR.Common.Messaging.Messages
{
    /// <summary>
    /// Notification message for restore data save data operations.
    /// </summary>
    public class SaveRestoreNotificationMessage : CallbackMessage<object>
    {
        /// <summary>
        /// Data carried by the message.
        /// </summary>
        public object MessageData { get; set; }
    }
}
