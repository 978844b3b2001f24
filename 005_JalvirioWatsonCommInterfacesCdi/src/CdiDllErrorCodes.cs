using JetBrains.Annotations;
// ReSharper disable CommentTypo
namespace Jalvirio.Watson.CommInterfaces.Cdi;

[PublicAPI]
public enum CdiDllErrorCodes : uint
{
    // ReSharper disable InconsistentNaming

    /// <summary>
    /// 2 = SET_GET_PARAMETER_ERROR_MAX_LENGTH_EXCEEDED
    /// <br/>See Doc Number: 01-0005-0132-SPC0034205.doc
    /// </summary>
    SetGetParameterErrorMaxLengthExceeded = 2,

    /// <summary>
    /// 268435456 = SET_GET_PARAMETER_ERROR_BAD_RESPONCE_GET
    /// <br/>See Doc Number: 01-0005-0132-SPC0034205.doc
    /// </summary>
    SetGetParameterErrorRequestGetFailed = 0x10000000,

    /// <summary>
    /// 268435457 = SET_GET_PARAMETER_ERROR_BAD_RESPONCE_SET
    /// <br/>See Doc Number: 01-0005-0132-SPC0034205.doc
    /// </summary>
    SetGetParameterErrorRequestSetFailed = SetGetParameterErrorRequestGetFailed + 1,

    /// <summary>
    /// 134217740 = SET_GET_PARAMETER_ERROR_BAD_CID_BIT
    /// <br/>See Doc Number: 01-0005-0132-SPC0034205.doc
    /// </summary>
    SetGetParameterErrorNotAllowedCidBit = 134217740,

    /// <summary>
    /// 2147483659 = SET_GET_PARAMETER_ERROR_BAD_CID_MISSMATCH
    /// <br/>See Doc Number: 01-0005-0132-SPC0034205.doc
    /// </summary>
    SetGetParameterErrorCidMismatch = 2147483659,

    /// <summary>
    /// 2147483658 = SET_GET_PARAMETER_ERROR_BAD_TID_MISSMATCH
    /// <br/>See Doc Number: 01-0005-0132-SPC0034205.doc
    /// </summary>
    SetGetParameterErrorTidMismatch = 2147483658,

    /// <summary>
    /// 2147483653 = SET_GET_PARAMETER_ERROR_ENGINE_NOT_STARTED
    /// <br/>See Doc Number: 01-0005-0132-SPC0034205.doc
    /// </summary>
    SetGetParameterErrorEngineNotStarted = 2147483653,

    /// <summary>
    /// 2147483655 = SET_GET_PARAMETER_ERROR_FRAMING_ERROR
    /// <br/>See Doc Number: 01-0005-0132-SPC0034205.doc
    /// </summary>
    SetGetParameterErrorFramingError = 2147483655,

    /// <summary>
    /// 2147483656 = SET_GET_PARAMETER_ERROR_CRC_ERROR
    /// <br/>See Doc Number: 01-0005-0132-SPC0034205.doc
    /// </summary>
    SetGetParameterErrorCrcError = 2147483656,

    /// <summary>
    /// 2147483654 = SET_GET_PARAMETER_ERROR_TIMEOUT_RESPONSE
    /// <br/>See Doc Number: 01-0005-0132-SPC0034205.doc
    /// </summary>
    SetGetParameterErrorTimeoutResponse = 2147483654,

    /// <summary>
    /// 2147483651 = ENGINE_STOP_ERROR_ALREADY_STOPPED
    /// <br/>Engine has already been stopped.
    /// </summary>
    StopErrorEngineAlreadyStopped = 2147483651,

    /// <summary>
    /// 1 = ENGINE_START_ERROR_BAD_BAUD_RATE
    /// <br/>Start Baud rate error – the algorithm checks Baud Rate between 9600 and 115200.
    /// </summary>
    StartErrorInvalidBaudRate = 1,

    /// <summary>
    /// 2147483649 = ENGINE_START_ERROR_ALREADY_STARTED
    /// <br/>Engine has already been started.
    /// </summary>
    StartErrorEngineStarted = 2147483649,

    /// <summary>
    /// 2147483652 = ENGINE_START_ERROR_PORT_NOT_EXISTS
    /// <br/>See Doc Number: 01-0005-0132-SPC0034205.doc
    /// </summary>
    StartErrorComPortDoesNotExist = 2147483652,

    /// <summary>
    /// 2147483650 = ENGINE_START_ERROR_PORT_BUSY_USING_BY_ANOTHER_PROCESS
    /// <br/>See Doc Number: 01-0005-0132-SPC0034205.doc
    /// </summary>
    StartErrorComPortInUse = 2147483650,

    /// <summary>
    /// 2415919105 = USB_ERROR_NO_DEVICES_FOUND
    /// <br/>If provided index of a device is more than number of actually connected devices,
    /// this error will raise.
    ///
    /// Another reason: the device was plugged in after calling  open(0) or close(0).
    /// Please re-open the device again.
    ///
    /// This error might be raised if USB device was disconnected during SetGetParameter execution.
    /// </summary>
    UsbErrNoDevicesFound = 2415919105,

    /// <summary>
    /// 2415919106 = USB_ERROR_NULLPTR
    /// <br/>Null pointer transmitted.
    /// </summary>
    UsbErrNullPointer = 2415919106,

    /// <summary>
    /// 2415919107 = USB_ERROR_CLOSING_ALL_DEVICES
    /// <br/>Error while closing all devices.
    /// </summary>
    UsbErrClosingAllDevices = 2415919107,

    /// <summary>
    /// 2415919108 = USB_ERROR_DEVICE_MISMATCHED
    /// <br/>Actual device different from required one. Mismatch wit PID&VID.
    ///
    /// If PID &amp; VID of the device are different from PID &amp; VID
    /// of the requested device, this error will raise.
    /// </summary>
    UsbErrDeviceMismatched = 2415919108,

    /// <summary>
    /// 2415919109 = USB_ERROR_DEVICE_DISCONNECTED
    /// <br/>At the moment device was disconnected during current SetGet request. 
    /// Please re-open device again.
    /// </summary>
    UsbErrDeviceDisconnected = 2415919109,

    /// <summary>
    /// 2684354560 = ETHERNET_ERROR_WINSOCK_INIT
    /// <br/>If during initialization of the library was error, this error will raise.
    /// </summary>
    TcpIpErrorWinSocketNotFound = 2684354560,

    /// <summary>
    /// 2684354561 = ETHERNET_ERROR_INVALID_IDENTIFIER
    /// <br/>If IP/Host was not recognised, this error will raise.
    /// </summary>
    TcpIpErrorInvalidIpAddressOrHostName = 2684354561,

    /// <summary>
    /// 2684354562 = ETHERNET_ERROR_CONNECTING_TO_DEVICE
    /// <br/>Network issue. Sets before opening ethernet device connection to check network connection.
    /// </summary>
    TcpIpErrorFailedConnectingToDevice = 2684354562,

    /// <summary>
    /// 2684354563 = ETHERNET_ERROR_FIREWALL_WILL_BLOCK_APPLICATION
    /// <br/>Network issue. Sets before opening ethernet device connection to check network connection.
    /// </summary>
    TcpIpErrorFirewallWillBlockApplication = 2684354563
    // ReSharper enable InconsistentNaming
}
