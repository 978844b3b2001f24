using DeviceModel_WS_FDC;
using BRALADOR.ViewModels.Project;

namespace BRALADOR.Common.Messaging.Messages
{
    /// <summary>
    /// Arguments to write a specific parameter
    /// </summary>
    public struct WriteDiagnosticSettingBitMessageArguments
    {
        /// <summary>
        /// Parameter name to write
        /// </summary>
        public string ParameterName { get; set; }

        /// <summary>
        /// Parameter Value to write
        /// </summary>
        public byte Value { get; set; }

        /// <summary>
        /// DiagnosticStatusItem
        /// </summary>
        public DiagnosticStatusItem DiagnosticSetting { get; set; }
    }

    /// <summary>
    /// Message that contains information (arguments) to write a specific bit of a diagnostic or status parameter.
    /// MessageData is of the type WriteDiagnosticSettingBitMessageArguments.
    /// </summary>
    public class WriteDiagnosticSettingBit : CallbackMessage<object>
    {
        /// <summary>
        /// Data carried by the message.
        /// </summary>
        public object MessageData { get; set; }
    }
}
