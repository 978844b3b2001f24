using System.Linq;

namespace BRALADOR.Common.Messaging.Messages
{
    /// <summary>
    /// Message for final notification when reporting information from the device.
    /// </summary>
    public class CreateReportFinalNotificationMessage : CallbackMessage<object>
    {
        /// <summary>
        /// Data carried by the message.
        /// </summary>
        public object MessageData { get; set; }
    }
}
