/*
 * Response codes as bytes, in four runs: 0 to 7, 16 to 23, 32 to 36 and 60 to 64. A byte cast to
 * this type from outside these runs has no name, and its ToString gives just the number.
 */
namespace Jalvirio.WATSON
{
    public enum HartCommandResponseCodes : byte
    {
        NoCommandSpecificError = 0,
        Undefined = 1,
        InvalidSelection = 2,
        PassedParameterTooLarge = 3,
        PassedParameterTooSmall = 4,
        TooFewDataBytesReceived = 5,
        DeviceSpecificCommandError = 6,
        InWriteProtectMode = 7,
        AccessRestricted = 16,
        InvalidDeviceVariableIndex = 17,
        InvalidUnitsCode = 18,
        DeviceVariableIndexNotAllowed = 19,
        InvalidExtendedCommandNumber = 20,
        InvalidIOCardNumber = 21,
        InvalidChannelNumber = 22,
        SubDeviceResponseTooLong = 23,
        Busy = 32,
        DelayedResponseInitiated = 33,
        DelayedResponseRunning = 34,
        DelayedResponseDead = 35,
        DelayedResponseConflict = 36,
        PayloadTooLong = 60,
        NoBuffersAvailable = 61,
        NoAlarmEventBuffersAvailable = 62,
        PrioritytooLow = 63,
        CommandNotImplemented = 64,
    }
}
