using DeviceModel_WS_FDC;
using BRALADOR.ViewModels.CommInterfaces;
using BRALADOR.ViewModels.Project;
using System.Collections.Generic;

namespace BRALADOR.Common.Messaging.Messages
{
    /// <summary>
    /// DeviceIdentificationStatus message for identifying the device and displaying current status.
    /// </summary>
    public struct DeviceIdentificationStatus
    {
        /// <summary>
        /// Reference to the communication interface.
        /// </summary>
        public ICommInterfaceViewModel CommInterface { get; set; }

        /// <summary>
        /// Reference to the Device model
        /// </summary>
        public DeviceModelViewModel DeviceModel { get; set; }

        /// <summary>
        /// Dictionary containing device identification data.
        /// </summary>
        public Dictionary<string, string> Identification { get; set; }
    }

    /// <summary>
    /// Message class for handling opening current communications.
    /// </summary>
    public class OpenDeviceIdentificationStatusMessage : CallbackMessage<object>
    {
        /// <summary>
        /// Data carried by the message.
        /// </summary>
        public object MessageData { get; set; }
    }
}
