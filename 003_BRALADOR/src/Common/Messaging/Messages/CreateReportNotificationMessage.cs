using System.Linq;

namespace BRALADOR.Common.Messaging.Messages
{
    /// <summary>
    /// Notification message when reporting information from the device.
    /// </summary>
    public class CreateReportNotificationMessage : CallbackMessage<object>
    {
        /// <summary>
        /// Data carried by the message.
        /// </summary>
        public object MessageData { get; set; }
    }
}
