using System.Linq;

namespace BRALADOR.Common.Messaging.Messages
{
    /// <summary>
    /// Message class for saving data from device message.
    /// </summary>
    public class SaveDataFromDeviceMessage : CallbackMessage<object>
    {
        /// <summary>
        /// Data carried by the message.
        /// </summary>
        public object MessageData { get; set; }
    }
}
