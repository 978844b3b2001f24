/*
 * Decodes and encodes an IO-Link cycle time byte, whose top two bits select a time base and whose
 * low six bits hold a multiplier. Every constructor ends in the byte constructor. That constructor
 * stores the byte and computes Time in milliseconds from the base and the multiplier.
 */
namespace Jalvirio.WATSON
{
    /// <summary>
    /// Represents a cycle time as described in IO-Link SPEC Table B.1.
    /// This defines the minimal cycle time a device may need to establish a communication stream with its master.
    /// </summary>
    public struct CycleTime
    {
        /// <summary>
        /// Constructs an <see cref="CycleTime"/> using a byte code.
        /// </summary>
        /// <param name="cycleTimeCode"></param>
        public CycleTime(byte cycleTimeCode)
        {
            Code = cycleTimeCode;

            // Low six bits, range 0 to 63.
            Multiplier = (byte)(cycleTimeCode & 63);
            // Top two bits, range 0 to 3.
            TimeBase = (byte)(cycleTimeCode >> 6);

            switch (TimeBase)
            {
                case 0:
                    // Base 0 counts in 0.1 ms steps from zero, so multiplier 10 gives 1.0 ms.
                    Time = Multiplier*0.1;
                    break;
                case 1:
                    // Base 1 starts at 6.4 ms and counts in 0.4 ms steps: code 0x4A has multiplier
                    // 10 and gives 10.4 ms.
                    Time = 6.4 + Multiplier*0.4;
                    break;
                case 2:
                    // Base 2 starts at 32 ms and counts in 1.6 ms steps, up to 32 + 63 × 1.6 =
                    // 132.8 ms.
                    Time = 32 + Multiplier*1.6;
                    break;
                default:
                    // Base 3 yields a time of 0.
                    Time = 0;
                    break;
            }
        }

        /// <summary>
        /// Constructs an <see cref="CycleTime"/> using provided timeBase and multipler parameters.
        /// </summary>
        /// <param name="timeBase">The first 2-bit is reseved to define time base.</param>
        /// <param name="multiplier">The rest 6-bits is reseved for multiplier.</param>
        public CycleTime(byte timeBase, byte multiplier) : this((byte) ((timeBase << 6) | (multiplier & 63)))
        {
        }

        /// <summary>
        /// Constructs an <see cref="CycleTime"/> using  provided time in milisecond.
        /// </summary>
        /// <param name="time">
        /// The provided time in milisecond. 
        /// Proviting the value greater than 132.8ms has no effect on constructed code.
        /// </param>
        public CycleTime(float time) : this(
            time<6.35 ? (byte) 0 : time < 31.8 ? (byte) 1 : (byte) 2, 
            time<6.35 ? System.Convert.ToByte(time/0.1) : time < 31.8 ? System.Convert.ToByte((time - 6.4)/0.4) : time < 132.8 ? System.Convert.ToByte((time - 32) / 1.6) : (byte) 63)
        {}

        /// <summary>
        /// Gets byte mulipler value.
        /// </summary>
        public byte Multiplier
        {
            get;
        }

        /// <summary>
        /// Gets the byte timebase value.
        /// </summary>
        public byte TimeBase
        {
            get;
        }

        /// <summary>
        /// Gets the time in milisecond.
        /// </summary>
        public double Time
        {
            get;
        }

        /// <summary>
        /// Gets the byte value presentation of the object.
        /// </summary>
        public byte Code { get; }

        /// <summary>
        /// Converts the timebase, multipler, and actual time value to standard C# string representaion.
        /// </summary>
        public override string ToString()
        {
            // Time is formatted with the current culture's number format.
            return $"{Time} ms, Time Base: {TimeBase}, Multiplier: {Multiplier} --> {Code}";
        }
    }
}
