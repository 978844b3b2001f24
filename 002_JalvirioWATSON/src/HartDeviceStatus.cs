/*
 * Flags with one bit per member; Good is zero, so test it by equality, because HasFlag(Good) is
 * true for any value.
 */
using System;

namespace Jalvirio.WATSON
{
    [Flags]
    public enum HartDeviceStatus : byte
    {
        Good = 0x00,
        PvOutOfLimits = 0x01,
        NonPvOutOfLimits = 0x02,
        LoopCurrentSaturated = 0x04,
        LoopCurrentFixed = 0x08,
        MoreStatusAvailable = 0x10,
        ColdStart = 0x20,
        ConfigurationChanged = 0x40,
        DeviceMalfunction = 0x80,
    }
}
