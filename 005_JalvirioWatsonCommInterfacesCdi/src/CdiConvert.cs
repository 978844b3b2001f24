/*
 * Values of CDI parameters to and from the bytes a CDI device sends and takes: numbers
 * little-endian (as the identification block is read), text in Latin-1, packed strings as 6-bit
 * packed ASCII (four characters in three bytes).
 */
using System;
using System.Linq;
using System.Text;
using Jalvirio.WATSON;

namespace Jalvirio.Watson.TestObjects;

public static class CdiConvert
{
  /// <summary>
  /// Latin-1 maps each byte to exactly one character and back, so String values keep their byte
  /// count and byte values in both directions.
  /// </summary>
  private static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");

  /// <summary>
  /// Reads from offset 0 with BitConverter, in the host's byte order. Bytes past the type's size
  /// are ignored, and too few bytes throw; an empty array already fails at data[0]. Uint32Array
  /// takes Length / 4 values, so 10 bytes give two values and the last two bytes are dropped.
  /// </summary>
  public static object ToType(ParameterTypes type, byte[] data) => type switch
  {
    ParameterTypes.Byte or ParameterTypes.Enum8 or ParameterTypes.BitEnum8 => data[0],
    ParameterTypes.SByte => (sbyte)data[0],
    ParameterTypes.UInt16 or ParameterTypes.Enum16 or ParameterTypes.BitEnum16 => BitConverter.ToUInt16(data, 0),
    ParameterTypes.Int16 => BitConverter.ToInt16(data, 0),
    ParameterTypes.UInt32 or ParameterTypes.Enum32 or ParameterTypes.BitEnum32 => BitConverter.ToUInt32(data, 0),
    ParameterTypes.Int32 => BitConverter.ToInt32(data, 0),
    ParameterTypes.Float => BitConverter.ToSingle(data, 0),
    ParameterTypes.Double => BitConverter.ToDouble(data, 0),
    ParameterTypes.String => Latin1.GetString(data),
    ParameterTypes.PackedString => Unpack(data),
    ParameterTypes.ByteArray => data,
    ParameterTypes.Uint32Array => Enumerable.Range(0, data.Length / 4).Select(i => BitConverter.ToUInt32(data, i * 4)).ToArray(),
    _ => throw new NotSupportedException($"CdiConvert: no conversion for {type}")
  };

  /// <summary>
  /// Convert.To* throws OverflowException for values outside the target type, such as 300 as Byte.
  /// SByte is reinterpreted unchecked, so -1 becomes 0xFF. ByteArray returns the caller's array
  /// itself.
  /// </summary>
  public static byte[] GetBytes(ParameterTypes type, object value) => type switch
  {
    ParameterTypes.Byte or ParameterTypes.Enum8 or ParameterTypes.BitEnum8 => new[] { Convert.ToByte(value) },
    ParameterTypes.SByte => new[] { unchecked((byte)Convert.ToSByte(value)) },
    ParameterTypes.UInt16 or ParameterTypes.Enum16 or ParameterTypes.BitEnum16 => BitConverter.GetBytes(Convert.ToUInt16(value)),
    ParameterTypes.Int16 => BitConverter.GetBytes(Convert.ToInt16(value)),
    ParameterTypes.UInt32 or ParameterTypes.Enum32 or ParameterTypes.BitEnum32 => BitConverter.GetBytes(Convert.ToUInt32(value)),
    ParameterTypes.Int32 => BitConverter.GetBytes(Convert.ToInt32(value)),
    ParameterTypes.Float => BitConverter.GetBytes(Convert.ToSingle(value)),
    ParameterTypes.Double => BitConverter.GetBytes(Convert.ToDouble(value)),
    ParameterTypes.String => Latin1.GetBytes(Convert.ToString(value)),
    ParameterTypes.PackedString => Pack(Convert.ToString(value)),
    ParameterTypes.ByteArray => (byte[])value,
    ParameterTypes.Uint32Array => ((uint[])value).SelectMany(BitConverter.GetBytes).ToArray(),
    _ => throw new NotSupportedException($"CdiConvert: no conversion for {type}")
  };

  /// <summary>
  /// Packed ASCII: each character's low 6 bits ('@'..'_' and ' '..'?'), big-endian in 24-bit groups.
  /// </summary>
  private static string Unpack(byte[] data)
  {
    var text = new StringBuilder();
    // Only whole 3-byte groups are read; one or two trailing bytes are ignored.
    for (int i = 0; i + 2 < data.Length; i += 3)
    {
      int group = (data[i] << 16) | (data[i + 1] << 8) | data[i + 2];
      for (int shift = 18; shift >= 0; shift -= 6)
      {
        int code = (group >> shift) & 0x3F;
        // Codes 0x00..0x1F become '@'..'_' by adding 0x40, and codes 0x20..0x3F stay ' '..'?'.
        // Padding spaces are not trimmed, so "AB" comes back as "AB  ".
        text.Append((char)(code < 0x20 ? code + 0x40 : code));
      }
    }
    return text.ToString();
  }

  private static byte[] Pack(string text)
  {
    // Upper case keeps letters inside the 6-bit range, since 'a' would pack as '!'. Spaces pad the
    // text to a multiple of four, turning "AB" into "AB  ", and empty text gives an empty array.
    text = text.ToUpperInvariant().PadRight((text.Length + 3) / 4 * 4);
    var data = new byte[text.Length / 4 * 3];
    for (int i = 0; i < text.Length; i += 4)
    {
      // Shifts the four 6-bit codes in, first character highest: "AB  " gives 1, 2, 0x20, 0x20,
      // which is 0x042820, stored below as the bytes 04 28 20.
      int group = text.Skip(i).Take(4).Aggregate(0, (packed, c) => (packed << 6) | (c & 0x3F));
      data[i / 4 * 3] = (byte)(group >> 16);
      data[i / 4 * 3 + 1] = (byte)(group >> 8);
      data[i / 4 * 3 + 2] = (byte)group;
    }
    return data;
  }
}
