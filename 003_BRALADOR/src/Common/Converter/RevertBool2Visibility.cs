/*
 * Inverse of the plain flag-to-visibility mapping: a true flag collapses the element, a false flag
 * shows it, and any non-bool value, including null, collapses it.
 */
namespace BRALADOR.Common.Converter
{
    using System;
    using System.Globalization;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Data;

    /// <summary>
    /// A Converter to change the Visibility of an ui element depending on a NOT bool property.
    /// </summary>
    public class RevertBool2Visibility : IValueConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object value,
                             Type targetType,
                             object parameter,
                             CultureInfo culture)
        {
            if (value is bool)
            {
                return (bool)value ? Visibility.Collapsed : Visibility.Visible;
            }

            // Collapsing by default keeps the element out of view until a real bool arrives, for
            // example while the source property is still null.
            return Visibility.Collapsed;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ConvertBack(object value,
                                  Type targetType,
                                  object parameter,
                                  CultureInfo culture)
        {
            // ConvertBack turns the element's visibility back into the inverted flag: Visible gives
            // false, Hidden or Collapsed true, and a value of another type true.
            if (value is Visibility)
            {
                return (Visibility)value != Visibility.Visible;
            }

            return true;
        }
    }
}
