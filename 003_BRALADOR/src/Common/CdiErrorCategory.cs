/*
 * Names the operations and link kinds an error can come from as single-bit flags. There is one
 * flag per operation (browse, init, start, stop, read and write) and one per USB, TCP/IP and
 * serial link.
 */
using System;

namespace BRALADOR.Common
{
    /// <summary>
    /// Each member is one bit, so an operation and a link combine: ReadWrite | CDIUSB is 0x10 |
    /// 0x20 = 0x30, and HasFlag tests either.
    /// </summary>
    [Flags]
    // Specifies unique identifiers for logging error categories.
    public enum CdiErrorCategory
    {
        // Specifies that no category is specified.
        None = 0,
        // Specifies exceptions from the  Browse function.
        Browse = 0x1,
        // Specifies exceptions from the  Init function.
        Init = 0x2,
        // Specifies exceptions from the  Start function.
        Start = 0x4,
        // Specifies exceptions from the  Stop function.
        Stop = 0x8,
        // Specifies exceptions from the  Write function.
        ReadWrite = 0x10,
        // Specifies exceptions from the USB interface.
        CDIUSB = 0x20,
        // Specifies exceptions from the TCPIP interface.
        CDITCP = 0x40,
        // Specifies exceptions from the Serial interface.
        CDISerial = 0x80
    }
}
