/*
 * Single-bit flags that can be combined, so Warmstart | ToDeliveryState is 3, while None (0) means
 * no level.
 */
using System;

namespace Jalvirio.WATSON
{
    /// <summary>
    /// Reset levels of the transmitter.
    /// </summary>
    [Flags]
    public enum ResetLevels : byte
    {
        None = 0,
        Warmstart = 1 << 0,
        ToDeliveryState = 1 << 1,
        ToFactoryStandard = 1 << 2,
        ToSoftwareDefaults = 1 << 3,
        FixedSRPReset = 1 << 4,
        UserSRPReset = 1 << 5
    }
}
