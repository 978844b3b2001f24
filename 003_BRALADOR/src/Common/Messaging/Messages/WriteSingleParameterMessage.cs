using BRALADOR.ViewModels.Project;

namespace BRALADOR.Common.Messaging.Messages
{
    /// <summary>
    /// Arguments to write a specific parameter
    /// </summary>
    public struct WriteSingleParameterMessageArguments
    {
        /// <summary>
        /// True to read all after sucessfull write
        /// </summary>
        public bool ReadAllAfterWrite { get; set; }

        /// <summary>
        /// ParameterViewModel
        /// </summary>
        public ParameterViewModel Parameter { get; set; }
    }

    /// <summary>
    /// Message that contains information (arguments) to write a specific parameter to the device.
    /// </summary>
    public class WriteSingleParameterMessage : CallbackMessage<object>
    {
        /// <summary>
        /// Data carried by the message.
        /// </summary>
        public object MessageData { get; set; }
    }
}
