/*
 * Result codes are stored as uint because the groups from 0x80000000 upward do not fit in an int.
 * The top bits mark the group, and each code is a small offset within it.
 */
namespace Jalvirio.WATSON
{
    public enum CdiCommunicationErrorCodes : uint
    {
        /// <summary>
        /// Ok is zero, so a zero result means success, and every other member is nonzero.
        /// </summary>
        Ok = 0x00000000,
        SetGetParameterErrorMaxLengthExceeded = 0x00000000 + 2,
        /// <summary>
        /// The modem codes run without gaps from 0xd0 to 0xda, inside the lowest group.
        /// </summary>
        ECommModemReadTimeoutError = 0x000000d0,
        ECommModemBusyError = 0x000000d1,
        ECommModemNocarrierError = 0x000000d2,
        ECommModemRingError = 0x000000d3,
        ECommModemWriteError = 0x000000d4,
        ECommModemNotavailableError = 0x000000d5,
        ECommModemUsercommandError = 0x000000d6,
        ECommModemSwitchtodecimalError = 0x000000d7,
        ECommModemUnknownstateError = 0x000000d8,
        ECommModemInitTimeoutError = 0x000000d9,
        ECommModemInitExceptionError = 0x000000da,
        SetGetParameterErrorNotAllowedCidBit = 0x08000000 + 12,
        SetGetParameterErrorRequestGetFailed = 0x10000000,
        SetGetParameterErrorRequestSetFailed = 0x10000000 + 1,
        /// <summary>
        /// This group mixes start, stop and parameter-exchange errors; its offsets run from 1 to
        /// 11, with 9 unused.
        /// </summary>
        StartErrorEngineAlreadyStarted = 0x80000000 + 1,
        StartErrorComPortInUse = 0x80000000 + 2,
        StopErrorEngineAlreadyStopped = 0x80000000 + 3,
        StartErrorComPortDoesNotExist = 0x80000000 + 4,
        SetGetParameterErrorEngineNotStarted = 0x80000000 + 5,
        SetGetParameterErrorTimeoutResponse = 0x80000000 + 6,
        SetGetParameterErrorFramingError = 0x80000000 + 7,
        SetGetParameterErrorCrcError = 0x80000000 + 8,
        SetGetParameterErrorTidMismatch = 0x80000000 + 10,
        SetGetParameterErrorCidMismatch = 0x80000000 + 11,
        /// <summary>
        /// USB codes start at 0x90000000 + 1, while TCP/IP codes start at 0xa0000000 itself.
        /// </summary>
        UsbErrNoDevicesFound = 0x90000000 + 1,
        UsbErrNullPointer = 0x90000000 + 2,
        UsbErrClosingAllDevices = 0x90000000 + 3,
        UsbErrDeviceMismatched = 0x90000000 + 4,
        UsbErrDeviceDisconnected = 0x90000000 + 5,
        CdiTcpipErrWinSocketNotFound = 0xa0000000,
        CdiTcpipErrInvalidIpaddressOrHostname = 0xa0000000 + 1,
        CdiTcpipErrFailedConnectingToDevice = 0xa0000000 + 2,
    }
}
