/*
 * Flags with Good as zero; each other member is a single bit, from 0x01 to 0x20.
 */
using System;

namespace Jalvirio.WATSON
{
    [Flags]
    public enum HartExtendedDeviceStatus : byte
    {
        Good = 0x00,
        MaintenanceRequired = 0x01,
        DeviceVariableAlert = 0x02,
        CriticalPowerFailure = 0x04,
        Failure = 0x08,
        OutOfSpecification = 0x10,
        FunctionCheck = 0x20,
    }
}
