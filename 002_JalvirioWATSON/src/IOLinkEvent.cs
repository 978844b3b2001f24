/*
 * Holds one IO-Link event as a qualifier and a 16-bit code, read from three consecutive bytes or
 * built from parts. The byte-array constructor validates the array and the start index. It passes
 * the first byte to IOLinkEventQualifier for decoding and reads the next two bytes with the high
 * byte first. ToString prints the code in hexadecimal followed by the qualifier's own text.
 */
using System;
using System.Linq;
using Jalvirio.WATSON.Validation;

namespace Jalvirio.WATSON
{
    /// <summary>
    /// Represents an IO-Link event following the bit strcuture described in IO-Link Spec - Table A.14. IO-Link events are root-cause codes. 
    /// These codes shall indicate the root cause of an event appearance. Each Event consists of a 2 Byte Event Code 
    /// and a 1 byte Event Qualifier. These information types, which are machine readable,  are communicated to the IO-Link Master. 
    /// The Event Code identifies the event concretely; e.g. as Error or Warning.
    /// </summary>
    public struct IOLinkEvent
    {
        /// <summary>
        /// Constructs an <see cref="IOLinkEvent"/> happened at a particular index of an array 
        /// containing a collection of 3 bytes representing an IO-Link Event.
        /// </summary>
        /// <param name="value">A collection of bytes representing an IO-Link event as described in IOLink Spec - Table A.14.</param>
        /// <param name="startIndex">Start position of acquiring the 3 bytes in array.</param>
        /// <exception cref="ArgumentNullException" />
        /// <exception cref="ArgumentOutOfRangeException">
        /// is raised when array length is not long enough to get 3 bytes start from startIndex.
        /// </exception>
        public IOLinkEvent(byte[] value, int startIndex = 0)
        {
            ThrowIf.Argument.IsNull(value, nameof(value));
            ThrowIf.Argument.IsNegative(startIndex, nameof(startIndex));
            // Three bytes are needed from startIndex: an array of length 5 accepts a startIndex of
            // 0 to 2 and throws for 3.
            if (value.Length < (startIndex + 3))
                throw new ArgumentOutOfRangeException(nameof(value), "Destination array is not long enough to copy all the items in the collection.Check array index and length.");

            Qualifier = new IOLinkEventQualifier(value[startIndex]);
            // Reversing the two bytes lets BitConverter on a little-endian machine read them high
            // byte first: bytes 0x18, 0x00 give code 0x1800, or 6144.
            Code = BitConverter.ToUInt16(value.Skip(startIndex + 1).Take(2).Reverse().ToArray(), 0);
        }

        /// <summary>
        /// Constructs an <see cref="IOLinkEvent"/> using an IO-Link Event Qualifier and Code.
        /// </summary>
        /// <param name="qualifier">An IO-Link Event Qualifier as described in IOLink Spec - Table A.14.</param>
        /// <param name="code">An IO-Link Event Code as described in IOLink Spec - Table A.14.</param>
        public IOLinkEvent(IOLinkEventQualifier qualifier, ushort code)
        {
            Qualifier = qualifier;
            Code = code;
        }
        
        /// <summary>
        /// Gets the IO-Link event Qualifier code.
        /// </summary>
        public IOLinkEventQualifier Qualifier { get; }

        /// <summary>
        /// Gets the IO-Link event code.
        /// </summary>
        public ushort Code { get; }

        /// <summary>
        /// Converts the Event Qualifer and Code to standard c# string representation.
        /// </summary>
        public override string ToString()
        {
            // The X format adds no padding, so a code of 0x0042 prints as 0x42.
            return $"Code: 0x{Code.ToString("X")}; Qualifier: {Qualifier}";
        }

    }
}
