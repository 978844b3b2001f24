namespace BRALADOR.Common.Messaging.Messages
{
    /// <summary>
    /// Final notification message for restore data save data operations.
    /// </summary>
    public class SaveRestoreFinalNotificationMessage : CallbackMessage<object>
    {
        /// <summary>
        /// Data carried by the message.
        /// </summary>
        public object MessageData { get; set; }
    }
}
