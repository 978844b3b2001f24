/*
 * Flags with one bit per member, so a status byte is tested bit by bit with HasFlag or a mask.
 */
using System;

namespace Jalvirio.WATSON
{
    [Flags]
    public enum HartCommunicationStatus : byte
    {
        Reserved = 0x01,
        BufferOverflow = 0x02,
        CommunicationFailure = 0x04,
        LongitudinalParityError = 0x08,
        FramingError = 0x10,
        OverrunError = 0x20,
        VerticalParityError = 0x40,
        Msb = 0x80,
    }
}
