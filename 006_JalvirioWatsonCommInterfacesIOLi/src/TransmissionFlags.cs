/*
 * Combinable bit flags for serial transmission settings; each zero member names an option's
 * default.
 */
using System;

namespace Jalvirio.Watson.CommInterfaces.IOLink
{
    [Flags]
    public enum TransmissionFlags : byte
    {
        TransFlags7Bit = 0,
        TransFlags8Bit = 1,
        TransFlagsNoParity = 0,
        TransFlagsOddParity = 2,
        /// <summary>
        /// EvenParity (6) includes OddParity's bit 2, so HasFlag(TransFlagsOddParity) is also true
        /// for even parity.
        /// </summary>
        TransFlagsEvenParity = 6,
        TransFlagsMsbFirst = 0,
        TransFlagsLsbFirst = 8,
        TransFlagsSendReturn = 0,
        TransFlagsDoNotSendReturn = 16,
        TransFlagsEcho = 32,
        TransFlagsNoPowerAtEnd = 64,
    }
}
