/*
 * Lists link and engine error codes as one enum, with Ok as zero. It covers modem codes from 0xD0
 * to 0xDA, engine start and stop codes, parameter get and set failures, USB failures and TCP/IP
 * failures.
 */
namespace BRALADOR.Common
{
    /// <summary>
    /// The uint base is needed because the engine, USB and TCP/IP codes start at 0x80000000, above
    /// int.MaxValue. The top hex digit mostly groups them: 0x8 for engine and request, 0x9 for USB,
    /// 0xA for TCP/IP. The modem codes sit just past the device range 0xC0 to 0xCF.
    /// </summary>
    public enum CdiCommunicationErrorCodes : uint
    {
        Ok = 0x0,
        SetGetParameterErrorMaxLengthExceeded = 2,
        ECommModemReadTimeoutError = 0xD0,
        ECommModemBusyError = 0xD1,
        ECommModemNocarrierError = 0xD2,
        ECommModemRingError = 0xD3,
        ECommModemWriteError = 0xD4,
        ECommModemNotavailableError = 0xD5,
        ECommModemUsercommandError = 0xD6,
        ECommModemSwitchtodecimalError = 0xD7,
        ECommModemUnknownstateError = 0xD8,
        ECommModemInitTimeoutError = 0xD9,
        ECommModemInitExceptionError = 0xDA,
        SetGetParameterErrorNotAllowedCidBit = 0x0800000C,
        SetGetParameterErrorRequestGetFailed = 0x10000000,
        SetGetParameterErrorRequestSetFailed = 0x10000001,
        StartErrorEngineAlreadyStarted = 0x80000001,
        StartErrorComPortInUse = 0x80000002,
        StopErrorEngineAlreadyStopped = 0x80000003,
        StartErrorComPortDoesNotExist = 0x80000004,
        SetGetParameterErrorEngineNotStarted = 0x80000005,
        SetGetParameterErrorTimeoutResponse = 0x80000006,
        SetGetParameterErrorFramingError = 0x80000007,
        SetGetParameterErrorCrcError = 0x80000008,
        SetGetParameterErrorTidMismatch = 0x8000000A,
        SetGetParameterErrorCidMismatch = 0x8000000B,
        UsbErrNoDevicesFound = 0x90000001u,
        UsbErrNullPointer = 0x90000002u,
        UsbErrClosingAllDevices = 0x90000003u,
        UsbErrDeviceMismatched = 0x90000004u,
        UsbErrDeviceDisconnected = 0x90000005u,
        CdiTcpipErrWinSocketNotFound = 0xA0000000u,
        CdiTcpipErrInvalidIpaddressOrHostname = 0xA0000001u,
        CdiTcpipErrFailedConnectingToDevice = 0xA0000002u,
    }
}
