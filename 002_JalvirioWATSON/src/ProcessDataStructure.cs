/*
 * Decodes an IO-Link process data structure byte into a length, a reserved bit, an SIO flag and a
 * unit by shifting and masking, and keeps the whole byte as Code.
 */
namespace Jalvirio.WATSON
{
    public struct ProcessDataStructure
    {
        /// <summary>
        /// Constructs an <see cref="ProcessDataStructure"/> using a byte code.
        /// </summary>
        /// <remarks>
        ///     This value identifies the process data needed.
        ///     This value is also described in IO-Link SPEC - B.1.7 and B.1.8 
        /// </remarks>
        /// <param name="processDataInCode"></param>
        public ProcessDataStructure(byte processDataInCode)
        {
            Code = processDataInCode;
            // Low five bits, range 0 to 31. For 0x48 the fields are length 8, reserve 0, SIO true
            // and unit 0.
            Length = (byte) (processDataInCode & 31);
            Reserve = (byte) ((processDataInCode >> 5) & 1);
            SioSupported = System.Convert.ToBoolean((processDataInCode >> 6) & 1);
            // Only bit 7 remains after the shift, so Unit is 0 or 1.
            Unit = (IOLinkByteUnit) (processDataInCode >> 7);
        }

        /// <summary>
        /// Length of the process data.
        /// </summary>
        public byte Length { get; }
        
        /// <summary>
        /// reserved field.
        /// </summary>
        public byte Reserve { get; }

        /// <summary>
        /// SIO support indication.
        /// </summary>
        public bool SioSupported { get; }

        /// <summary>
        /// Unit of process data.
        /// </summary>
        public IOLinkByteUnit Unit { get; }

        /// <summary>
        /// Gets the byte value presentation of the <see cref="ProcessDataStructure"/> object.
        /// </summary>
        public byte Code { get; }

        /// <summary>
        /// Converts the process data structure info to standard C# string representation.
        /// </summary>
        public override string ToString()
        {
            // Length and unit are printed side by side with no space between them, then the SIO
            // flag and the raw byte.
            return $"{Length}{Unit}, SIO supported: {SioSupported} --> {Code}";
        }
    }
}
