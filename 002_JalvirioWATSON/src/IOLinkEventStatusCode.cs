/*
 * Splits an IO-Link event status code byte into flags and fields by shifting and masking, and
 * keeps the original byte in Code. Every value is derived once in the constructor, and the struct
 * holds no other state.
 */
using System;

namespace Jalvirio.WATSON
{
    /// <summary>
    /// Represents an IO-Link Event status code following the bit structured as described in IO-Link Spec - Table A.16. 
    /// Event status codes give additional information about events occurred within the IO-Link.
    /// </summary>
    public struct IOLinkEventStatusCode
    {
        public IOLinkEventStatusCode(byte code)
        {
            Code = code;
            // Bit 7 sets both EventDetails and Type. A byte of 0x80 or above gives EventDetails
            // false and Type 1; anything below 0x80 gives true and 0.
            EventDetails = !Convert.ToBoolean(code >> 7);
            Type = (IOLinkStatusCodeType)(code >> 7);
            ProcessDataInvalid = Convert.ToBoolean((code >> 6) & 1);
            Bit6Reserved = Convert.ToBoolean((code >> 6) & 1);
            // Bit 5 alone: 0x20 sets it, and 0x1F leaves it clear.
            Bit5Reserved = Convert.ToBoolean((code >> 5) & 1);
            EventCode = (byte)(code & 0x1F);
            ActivatedEvents = (byte)(code & 0x3F);
        }

        /// <summary>
        /// EventDetails as described in IO-Link Spec - Table A.16. 
        /// </summary>
        public bool EventDetails { get; }

        /// <summary>
        /// Event status code type as described in IO-Link Spec - Table A.16. 
        /// </summary>
        public IOLinkStatusCodeType Type { get; }

        /// <summary>
        /// Invalid process data indicator as described in IO-Link Spec - Table A.16. 
        /// </summary>
        public bool ProcessDataInvalid { get; }

        /// <summary>
        /// Bit 6 reserved field as described in IO-Link Spec - Table A.16. 
        /// </summary>
        public bool Bit6Reserved { get; }

        /// <summary>
        /// Bit 5 reserved field as described in IO-Link Spec - Table A.16. 
        /// </summary>
        public bool Bit5Reserved{ get; }

        /// <summary>
        /// Event status bin coded indicator or event counter
        /// </summary>
        public byte EventCode { get; }

        /// <summary>
        /// EventDetails information contains activated events in a single device as one byte bitfield structured as described in IO-Link Spec - Annex C
        /// </summary>
        public byte ActivatedEvents { get; }

        /// <summary>
        /// The total value of the status code
        /// </summary>
        public byte Code { get; }

    }
}
