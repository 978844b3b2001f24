/*
 * Shows a byte array as space-separated hex text and parses such text back into bytes, reporting
 * parse failures through the messenger instead of throwing them.
 */
namespace BRALADOR.Common.Converter
{
    using System;
    using System.Globalization;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Windows.Data;
    using BRALADOR.Common.Messaging;

    /// <summary>
    /// Convert a byte array to a Hex String value
    /// </summary>
    public class ByteToStringConverter : IValueConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected string ByteArrayToString(byte[] ba)
        {
            StringBuilder hex = new StringBuilder(ba.Length * 2);
            // Each byte becomes two uppercase hex digits plus a space, so {0x0A, 0xFF} becomes "0A
            // FF " with a trailing space.
            foreach (byte b in ba)
                hex.AppendFormat("{0:X2} ", b);
            return hex.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected byte[] StringToByteArray(string hex)
        {
            int length = hex.Length;
            // Assumes three characters per byte, two digits and a separator: "0A FF " (6 chars)
            // and "0A FF" (5 chars) both give (length + 1) / 3 = 2 bytes, and the separator itself
            // is never checked.
            byte[] ba = new byte[(length + 1) / 3];

            try
            {
                for (int i = 0; i < length; i += 3)
                {
                    ba[i / 3] = System.Convert.ToByte(hex.Substring(i, 2), 16);
                }

                return ba;
            }
            catch (Exception ex)
            {
                // A bad digit pair or a length that breaks the three-character pattern ends up
                // here; the exception goes to Messenger.Default and the bytes parsed so far are
                // returned, with the rest left zero.
                Messenger.Default.Send<Exception>(ex);
                return ba;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object value,
                             Type targetType,
                             object parameter,
                             CultureInfo culture)
        {
            if (value == null)
            {
                return "";
            }
            else
            {
                return ByteArrayToString((byte[])value);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ConvertBack(object value,
                                  Type targetType,
                                  object parameter,
                                  CultureInfo culture)
        {
            if (value == null)
            {
                // Null text converts back to the boxed int 0, not to a byte array.
                return 0;
            }
            else
            {
                return StringToByteArray(value.ToString());
            }
        }
    }
}
