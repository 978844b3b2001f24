/*
 * Lists the status codes of the native IO-Link library, each with a DescriptionAttribute whose
 * readable text can be fetched through reflection. Negative values mostly report library, driver
 * or connection problems. Zero is success, and the positive values 1 to 4 report a command that
 * was refused or must wait.
 */
using System.ComponentModel;

namespace Jalvirio.Watson.CommInterfaces.IOLink
{
    /// <summary>
    /// With sbyte as the base type, all values from -16 to 4 fit. An integer with no named member,
    /// such as -17, can still be cast, but it has no Description to read.
    /// </summary>
    public enum TmgErrorCode : sbyte
    {
        [Description("The function is not possible with the actual firmware." +
            " A firmware update might help with this problem.")]
        ReturnFirmwareNotCompatible = -16,
        [Description("Calling a dll functionn from inside a callback is not allowed.")]
        ReturnFunctionCalledFromCallback = -15,
        /// <summary>
        /// A negative value does not always mean failure: -14 reports that the result will arrive
        /// later through a callback.
        /// </summary>
        [Description("A callback has been defined, so the result may come later with the callback.")]
        ReturnFunctionDelayed = -14,
        [Description("The function is not implemented in the connected IO-Link master.")]
        ReturnFunctionNotImplemented = -13,
        [Description("The function cannot be used in the actual state of the IO-Link master.")]
        ReturnStateConflict = -12,
        [Description("A wrong answer to a command has been received from the IO-Link master.")]
        WrongCommand = -11,
        [Description("One of the function parameters is invalid.")]
        WrongParameter = -10,
        [Description("The device name was wrong or the device which is connected is not supported.")]
        WrongDevice = -9,
        [Description("A read event was called, but there is no event.")]
        NoEvent = -8,
        [Description("The handle of the function is unknown.")]
        UnknownHandle = -7,
        [Description("A timeout has been reached because there was no answer to a command.")]
        UartTimeout = -6,
        [Description("The IO-Link master has been unplugged during communication.")]
        ConnectionLost = -5,
        [Description("No more memory available.")]
        OutOfMemory = -4,
        [Description("Error in accessing the IO-Link device driver.")]
        DeviceTimeout = -3,
        [Description("The device is not available at this moment.")]
        DeviceNotAvailable = -2,
        [Description("Internal library error. Please restart the program.")]
        InternalError = -1,
        /// <summary>
        /// Ok is 0 and therefore also default(TmgErrorCode), so an unset field of this type reads
        /// as Ok.
        /// </summary>
        [Description("Successfull end of the function.")]
        Ok = 0,
        [Description("The command is not applicable in the actual state.")]
        ResultStateConflict = 1,
        [Description("The command is not supported on this device.")]
        ResultNotSupported = 2,
        [Description("A service is pending. A new service must wait for the end of the pending service.")]
        ResultServicePending = 3,
        [Description("A parameter has been rejected by the IO-Link master.")]
        ResultWrongParameterStack = 4,
    }
}
