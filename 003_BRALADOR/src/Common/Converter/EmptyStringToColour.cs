/*
 * Turns a bound value into a brush: red for an empty string and lawn green for everything else;
 * conversion back is not supported.
 */
namespace BRALADOR.Common.Converter
{
    using System;
    using System.Globalization;
    using System.Runtime.CompilerServices;
    using System.Windows.Data;
    using System.Windows.Media;

    /// <summary>
    /// Convert an empty string into a Brush (Red), any other string into another Brush (LawnGreen).
    /// </summary>
    public class EmptyStringToColour : IValueConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object value,
                             Type targetType,
                             object parameter,
                             CultureInfo culture)
        {
            // Only a string equal to "" gives red, while null, whitespace such as " " and
            // non-string values all fall through to green.
            if (value is string && value.Equals(""))
            {
                return new SolidColorBrush(Colors.Red);
            }

            // A new brush is created on every call, so each binding gets its own unfrozen
            // instance.
            return new SolidColorBrush(Colors.LawnGreen);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ConvertBack(object value,
                                  Type targetType,
                                  object parameter,
                                  CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
