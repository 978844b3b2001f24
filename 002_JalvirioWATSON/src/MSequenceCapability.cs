/*
 * Splits an M-sequence capability byte into its fields by shifting and masking in the constructor,
 * and keeps the whole byte as Code.
 */
using System;
namespace Jalvirio.WATSON
{
    /// <summary>
    ///     Represents M-Sequence description as described in IO-Link SPEC - Table B.2.
    /// </summary>
    public struct MSequenceCapability
    {
        public MSequenceCapability(byte mSequenceCapability)
        {
            Code = mSequenceCapability;
            // Bit 0 marks ISDU support, bits 1 to 3 give the operate type and bits 4 and 5 the
            // preoperate type; 0x1B gives ISDU true, operate 5 and preoperate 1.
            IsduSupported = Convert.ToBoolean(mSequenceCapability & 1);
            OperateMSequenceType = ((IOLinkOperateMSequenceType)((mSequenceCapability >> 1) & 7));
            PreoperateMSequenceType = ((IOLinkPreoperateMSequenceType)((mSequenceCapability >> 4) & 3));
            // Bits 6 and 7, kept as a plain number.
            Reserved = ((byte)((mSequenceCapability >> 6) & 3));
        }

        public bool IsduSupported { get; }

        public IOLinkOperateMSequenceType OperateMSequenceType { get; }

        public IOLinkPreoperateMSequenceType PreoperateMSequenceType { get;}

        public byte Reserved { get; }

        public byte Code { get; }

        /// <summary>
        ///     Converts the ISDU Supported , Preoperate and Operate M-Sequence Type values to standard C# string representaion.
        /// </summary>
        public override string ToString()
        {
            return $"{PreoperateMSequenceType}, {OperateMSequenceType}, ISDU supported {IsduSupported} --> {Code}";
        }
    }
}
