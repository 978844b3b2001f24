/*
 * Translates HART parameter bytes between the device format and UTF-16 buffers. Reads turn packed
 * 6-bit text or single-byte text into UTF-16 bytes, and writes do the reverse. Integer parameters
 * pass through as the same array, and any other type has its byte order reversed. The two packing
 * helpers are inverses, with four 6-bit characters filling three bytes.
 */
namespace BRALADOR.Common.Converter
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Text;
    using DeviceModel_WS_FDC;

    public class HartTypeConverter : ITypeConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] ConvertRead(ParameterType type, byte[] data)
        {
            // Types not handled in the switch fall through to the reversal below, so {0x01, 0x02,
            // 0x03} comes back as {0x03, 0x02, 0x01}.
            switch (type)
            {
                // Packed text is unpacked to one ASCII byte per character and then re-encoded, so
                // 6 packed bytes become 8 characters, which is 16 UTF-16 bytes.
                case ParameterType.Ascii:
                    {
                        // First convert to ASCII
                        string ascii = Encoding.ASCII.GetString(PackedToString(data));

                        // Convert to UTF16 = Unicode
                        return Encoding.Unicode.GetBytes(ascii);
                    }

                case ParameterType.Latin:
                    {
                        // Read and write both obtain the single-byte encoding from the same call
                        // with the same argument, which keeps the two directions in step.
                        Encoding e = Encoding.GetEncoding(UY3BiEArlp6B4GPt9k.nCP5vtxT3QjsSeuiK3.xuCtsHmOK(30974));
                        string convertStr = e.GetString(data);
                        var convertByte = Encoding.Unicode.GetBytes(convertStr);
                        return convertByte;
                    }

                case ParameterType.Integer:
                    return data;
            }

            // Convert bytes to differently ordered array
            return data.Reverse().ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] ConvertWrite(ParameterType type, byte[] data)
        {
            switch (type)
            {
                case ParameterType.Ascii:
                    {
                        // Convert to UTF16 = Unicode
                        string convertStr = Encoding.Unicode.GetString(data);
                        var convertByte = Encoding.ASCII.GetBytes(convertStr);
                        return StringToPacked(convertByte);
                    }

                case ParameterType.Latin:
                    {
                        // Convert to UTF16 = Unicode
                        string str = Encoding.Unicode.GetString(data);
                        return Encoding.GetEncoding(UY3BiEArlp6B4GPt9k.nCP5vtxT3QjsSeuiK3.xuCtsHmOK(30974)).GetBytes(str);
                    }

                case ParameterType.Integer:
                    return data;
            }

            // Convert bytes to differently ordered array
            return data.Reverse().ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static byte[] StringToPacked(byte[] input)
        {
            // If input length is smaller than 8, then complete it with spaces; a longer input is
            // completed to a multiple of four.
            byte[] byteArray = Encoding.ASCII.GetBytes(Encoding.ASCII.GetString(input).PadRight(System.Math.Max(8, (input.Length + 3) / 4 * 4), ' '));

            var list = new List<byte>();
            int i = 0;

            while (i < byteArray.Length)
            {
                // The low six bits of four characters are joined into one 24-bit value; four
                // spaces (0x20) give 0x820820, and 'A' (0x41) keeps only 0x01. The padded length
                // is a multiple of four, so the reads at i + 1 to i + 3 stay in the array.
                int chars = ((int)(byteArray[i] & 0x3f) << 18) + ((int)(byteArray[i + 1] & 0x3f) << 12) +
                                ((int)(byteArray[i + 2] & 0x3f) << 6) + (int)(byteArray[i + 3] & 0x3f);
                var bytes = System.BitConverter.GetBytes(chars);
                System.Array.Reverse(bytes);
                // On little-endian hardware the reversed bytes are 00 82 08 20; index 0 is the
                // always-zero top byte and is skipped, leaving three bytes per four characters.
                for (int j = 1; j < 4; j++)
                {
                    list.Add(bytes[j]);
                }

                i = i + 4;
            }

            return list.ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static byte[] PackedToString(byte[] input)
        {
            int i;
            var array = new byte[input.Length];
            System.Array.Copy(input, array, input.Length);
            var list = new List<byte>();

            // Each three-byte group splits into four 6-bit codes, so 82 08 20 gives 0x20 four
            // times; the input length must be a multiple of three, or the reads at i + 1 and i + 2
            // throw.
            for (i = 0; i < array.Length; i += 3)
            {
                list.Add((byte)(array[i] >> 2));
                list.Add((byte)((array[i + 1] >> 4) | ((array[i] & 0x03) << 4)));
                list.Add((byte)((array[i + 2] >> 6) | ((array[i + 1] & 0x0f) << 2)));
                list.Add((byte)(array[i + 2] & 0x3f));
            }

            for (i = 0; i < list.Count; i++)
            {
                // Codes 0 to 0x1F move up by 64 into 0x40 to 0x5F, while 0x20 to 0x3F already
                // equal their ASCII values; code 1 becomes 'A' (65).
                if (list[i] <= 0x1f)
                {
                    list[i] += 64;
                }
            }

            return list.ToArray();
        }
    }
}
