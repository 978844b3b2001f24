/*
 * Translates type names to ParameterTypes and turns text values into typed objects for those
 * types. One name table serves both directions of Map. ConvertValue picks a parse by
 * ParameterTypes: numbers come back as their CLR type, hex text as byte or uint arrays, and enum
 * names as their numeric value through an Entry list. Numeric or string text that does not parse
 * comes back unchanged, while the array and enum cases return null instead.
 */
using Jalvirio.WATSON.Types;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Numerics;

namespace Jalvirio.WATSON
{
    public static class TypeMapper
    {
        /// <summary>
        /// Names are matched case-sensitively by the default comparer; each ParameterTypes value
        /// appears once, so the reverse lookup is unambiguous.
        /// </summary>
        private static readonly Dictionary<string, ParameterTypes> dict = new Dictionary<string, ParameterTypes>
        {
            { "UINT8", ParameterTypes.Byte },
            { "UINT16", ParameterTypes.UInt16 },
            { "UINT32", ParameterTypes.UInt32 },
            { "INT8", ParameterTypes.SByte },
            { "INT16", ParameterTypes.Int16 },
            { "INT32", ParameterTypes.Int32 },
            { "FLOAT", ParameterTypes.Float },
            { "DOUBLE", ParameterTypes.Double },
            { "STRING", ParameterTypes.String },
            { "PACKED_STRING", ParameterTypes.PackedString },
            { "BYTEARRAY", ParameterTypes.ByteArray },
            { "UINT32ARRAY", ParameterTypes.Uint32Array },
            { "ENUM8", ParameterTypes.Enum8 },
            { "ENUM16", ParameterTypes.Enum16 },
            { "ENUM32", ParameterTypes.Enum32 },
            { "BIT_ENUM8", ParameterTypes.BitEnum8 },
            { "BIT_ENUM16", ParameterTypes.BitEnum16 },
            { "BIT_ENUM32", ParameterTypes.BitEnum32 }
        };

        public static string Map(ParameterTypes type)
        {
            // A linear reverse search; a type missing from the table yields the default pair,
            // whose Key is null.
            return dict.FirstOrDefault(x => x.Value == type).Key;
        }

        public static ParameterTypes Map(string type)
        {
            // Throws KeyNotFoundException for a name not in the table, for example "uint8" in
            // lower case.
            return dict[type];
        }

        public static object ConvertValue(ParameterTypes type, String value, int size, List<Entry> enumOptions = null)
        {
            try
            {
                // Empty or null text gives null for every type except String, so an empty
                // PackedString also becomes null.
                if (type != ParameterTypes.String && String.IsNullOrEmpty(value))
                    return null;

                switch (type)
                {
                    case ParameterTypes.Byte:
                    case ParameterTypes.BitEnum8:
                        byte forByte;
                        // The integer cases use the default integer style and the current culture:
                        // a sign and surrounding whitespace are accepted but hex and separators
                        // are not, and "300" for a byte fails and returns the text.
                        if (Byte.TryParse(value, out forByte))
                            return forByte;
                        return value;
                    case ParameterTypes.UInt16:
                    case ParameterTypes.BitEnum16:
                        ushort forUShort;
                        if (ushort.TryParse(value, out forUShort))
                            return forUShort;
                        return value;
                    case ParameterTypes.UInt32:
                    case ParameterTypes.BitEnum32:
                        uint forUInt;
                        if (UInt32.TryParse(value, out forUInt))
                            return forUInt;
                        return value;
                    case ParameterTypes.SByte:
                        sbyte forSByte;
                        if (sbyte.TryParse(value, out forSByte))
                            return forSByte;
                        return value;
                    case ParameterTypes.Int16:
                        short forShort;
                        if (Int16.TryParse(value, out forShort))
                            return forShort;
                        return value;
                    case ParameterTypes.Int32:
                        int forInt;
                        if (Int32.TryParse(value, out forInt))
                            return forInt;
                        return value;
                    case ParameterTypes.Float:
                        float forFloat;
                        // NumberStyles.Any with the invariant culture reads "1.5" as 1.5 on any
                        // machine and also accepts thousands separators, so "1,000" gives 1000.
                        if (Single.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out forFloat))
                            return forFloat;
                        return value;
                    case ParameterTypes.Double:
                        double forDouble;
                        if (Double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out forDouble))
                            return forDouble;
                        return value;
                    case ParameterTypes.String:
                    case ParameterTypes.PackedString:
                        return value;
                    case ParameterTypes.ByteArray:
                        BigInteger inputBigIntArray;
                        // The "0x" prefix is removed and the rest is read as hex. ToByteArray is
                        // little-endian, and Resize pads with zeros or cuts to size, so "0x0102"
                        // with size 4 gives {0x02, 0x01, 0, 0}.
                        if (BigInteger.TryParse(value.Replace("0x", ""), NumberStyles.AllowHexSpecifier,
                            CultureInfo.InvariantCulture, out inputBigIntArray))
                        {
                            var array = inputBigIntArray.ToByteArray();
                            Array.Resize(ref array, size);
                            return array;
                        }
                        // Hex text that does not parse gives null, unlike the numeric cases.
                        return null;
                    case ParameterTypes.Uint32Array:
                        BigInteger inputBigIntUInt32Array;
                        if (BigInteger.TryParse(value.Replace("0x", ""), NumberStyles.AllowHexSpecifier,
                            CultureInfo.InvariantCulture, out inputBigIntUInt32Array))
                        {
                            var array = inputBigIntUInt32Array.ToByteArray();
                            Array.Resize(ref array, size);
                            // Bytes are grouped four to a uint, and a remainder below four is
                            // dropped; "0x200000001" with size 8 gives bytes {1,0,0,0,2,0,0,0}
                            // and, on a little-endian machine, the uints {1, 2}.
                            var newArray = new uint[array.Length / 4];
                            Buffer.BlockCopy(array, 0, newArray, 0, newArray.Length * 4);
                            return newArray;
                        }
                        return null;
                    case ParameterTypes.Enum8:
                        if (enumOptions == null)
                            return null;
                        // Find matches the name exactly; with no match it returns a default Entry
                        // whose value is 0, so the result is 0.
                        return (byte)enumOptions.Find(entry => entry.name == value).value;
                    case ParameterTypes.Enum16:
                        if (enumOptions == null)
                            return null;
                        return (ushort)enumOptions.Find(entry => entry.name == value).value;
                    case ParameterTypes.Enum32:
                        if (enumOptions == null)
                            return null;
                        return (uint)enumOptions.Find(entry => entry.name == value).value;
                    default:
                        // Types with no case here throw InvalidEnumArgumentException, which the
                        // catch below does not handle.
                        throw new InvalidEnumArgumentException();
                }
            }
            catch (FormatException)
            {
                // A FormatException raised in any case returns the input text unchanged.
                return value;
            }
        }
    }
}
