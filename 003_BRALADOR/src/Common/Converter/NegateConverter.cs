/*
 * Flips a bound bool in both directions, so a true source shows as false and is written back
 * negated; any other value passes through.
 */
namespace BRALADOR.Common.Converter
{
    using System;
    using System.Globalization;
    using System.Runtime.CompilerServices;
    using System.Windows.Data;

    /// <summary>
    /// A converter to Negate a bool value
    /// </summary>
    public class NegateConverter : IValueConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool)
            {
                return !(bool)value;
            }

            // Null and non-bool values, such as the string "True", are returned unchanged rather
            // than negated.
            return value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool)
            {
                return !(bool)value;
            }

            return value;
        }
    }
}
