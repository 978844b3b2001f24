namespace BRALADOR.Common.Messaging.Messages
{
    /// <summary>
    /// Message class for creating devoce reports.
    /// </summary>
    public class CreateReportMessage : CallbackMessage<object>
    {
        /// <summary>
        /// Data carried by the message.
        /// </summary>
        public object MessageData { get; set; }
    }
}
