/*
 * Byte-backed data type tags are numbered implicitly from Byte at 0 to BitEnum32 at 17. Inserting
 * a member renumbers every later one.
 */
namespace Jalvirio.WATSON
{
    /// <summary>
    /// Specifies the data type.
    /// </summary>
    public enum ParameterTypes : byte
    {
        Byte,
        UInt16,
        UInt32,
        SByte,
        Int16,
        Int32,
        Float,
        Double,
        String,
        PackedString,
        ByteArray,
        Uint32Array,
        Enum8,
        Enum16,
        Enum32,
        BitEnum8,
        BitEnum16,
        BitEnum32
    }
}
