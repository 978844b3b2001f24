/*
 * Converts an IO-Link event qualifier byte to and from its four fields. Bits 0 to 2 hold the
 * instance, bit 3 the source, bits 4 and 5 the type, and bits 6 and 7 the mode. The byte
 * constructor extracts the fields and the field constructor packs them back. Building from a byte
 * and building from its decoded fields therefore give the same ByteCode.
 */
namespace Jalvirio.WATSON
{
    /// <summary>
    /// Represents an IO-Link event Qualifier following the bit strcuture described in IO-Link Spec - Table A.15.
    /// Event qualifier gathers additional information about IO-Link Event such as Source, Mode, Type, and Instance.
    /// </summary>
    public struct IOLinkEventQualifier
    {
        public IOLinkEventQualifier(byte code)
        {
            ByteCode = code;
            Instance = (IOLinkEventInstance) (code & 7);
            Source = (IOLinkEventSource) ((code >> 3) & 1);
            Type = (IOLinkEventType) ((code >> 4) & 3);
            // Shifting by six leaves only the top two bits, so no mask is needed. For 0xB4 the
            // fields are instance 4, source 0, type 3 and mode 2.
            Mode = (IOLinkEventMode) (code >> 6);
        }

        public IOLinkEventQualifier(IOLinkEventInstance instance, IOLinkEventSource source, IOLinkEventType etype, IOLinkEventMode mode)
        {
            Instance = instance;
            Source = source;
            Type = etype;
            Mode = mode;
            // Field values are not masked before shifting, so each enum value must fit its bit
            // width or it spills into the neighbouring field. Instance 4, source 0, type 3 and
            // mode 2 pack to 0xB4.
            ByteCode = (byte) ((byte)instance | ((byte)source << 3) | ((byte)etype << 4) | ((byte)mode << 6));
        }

        /// <summary>
        /// Gets the instance of an IO-Link event:
        ///     Unknown        = 0,
        ///     Application    = 1,
        ///     System         = 2,
        ///     DataStorage    = 3,
        ///     Device         = 4,
        ///     /// 5-7 Reserved = x
        /// </summary>
        public IOLinkEventInstance Instance { get; }

        /// <summary>
        /// Gets the IO-Link event source:
        ///     DeviceSource    = 0,
        ///     MasterSource    = 1
        /// </summary>
        public IOLinkEventSource Source { get; }

        /// <summary>
        /// Gets the IO-Link event type:
        ///     Reserved        = 0,
        ///     Notification    = 1,
        ///     Warning         = 2,
        ///     Error           = 3
        /// </summary>
        public IOLinkEventType Type { get; }

        /// <summary>
        /// Gets the IO-Link event mode:
        ///     Reserved        = 0,
        ///     SingleShot      = 1,
        ///     Appear          = 2,
        ///     Disappear       = 3
        /// </summary>
        public IOLinkEventMode Mode { get; }

        /// <summary>
        /// Gets a byte representation of the <see cref="IOLinkEventQualifier"/>.
        /// </summary>
        public byte ByteCode { get; }

        /// <summary>
        /// Converts the Event Qualifer to standard c# string representation.
        /// </summary>
        public override string ToString()
        {
            // Prints the enum names, then the byte in decimal, so the example above ends in -->
            // 180.
            return $"{Mode}, {Type}, {Source}, {Instance} --> {ByteCode}";
        }
    }
}
