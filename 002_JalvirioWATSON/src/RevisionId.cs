/*
 * Holds an IO-Link revision byte as major and minor parts, one nibble each. One constructor splits
 * a byte; the other validates two nibbles and packs them into a byte. Both keep the parts as
 * decimal strings for ToString.
 */
using System.Management.Instrumentation;
using Jalvirio.WATSON.Validation;

namespace Jalvirio.WATSON
{
    /// <summary>
    /// Represents a revision ID the device, which is the maximum version of IO-Link protocol that it supports.
    /// This value is also described in IO-Link SPEC - B.1.3.
    /// </summary>
    public struct RevisionId
    {
        public RevisionId(byte revision)
        {
            Code = revision;
            // The high nibble is the major part and the low nibble the minor, so 0x11 gives "1"
            // and "1".
            MajorRevision = (revision >> 4).ToString();
            MinorRevision = (revision & 15).ToString();
        }

        public RevisionId(byte minorRev, byte majorRev)
        {
            // Each part must fit in a nibble, 0x0 to 0xF, so that packing cannot overlap.
            ThrowIf.Argument.IsGreaterThan(minorRev, 0xF, nameof(minorRev), $"Permissible values for {nameof(minorRev)} are 0x0 to 0xF.");
            ThrowIf.Argument.IsGreaterThan(majorRev, 0xF, nameof(majorRev), $"Permissible values for {nameof(majorRev)} are 0x0 to 0xF.");

            MajorRevision = majorRev.ToString();
            MinorRevision = minorRev.ToString();
            // Minor goes in the low nibble and major in the high nibble: major 1 and minor 0 give
            // 0x10.
            Code = (byte) ((minorRev) | (majorRev << 4));
        }
        /// <summary>
        /// Gets the Major Revision ID.
        /// </summary>
        public string MajorRevision { get; }
        
        /// <summary>
        /// Gets the Minor Revision ID.
        /// </summary>
        public string MinorRevision { get; }

        /// <summary>
        /// Gets the byte value presentation of the <see cref="RevisionId"/> object.
        /// </summary>
        public byte Code { get; }

        /// <summary>
        /// Converts the Major and Minor Revision id to standard C# string representaion.
        /// </summary>
        public override string ToString()
        {
            // Each part is padded to two digits, so 0x11 prints as 01.01.
            return $"{MajorRevision.PadLeft(2, '0')}.{MinorRevision.PadLeft(2, '0')}";
        }
    }
}
