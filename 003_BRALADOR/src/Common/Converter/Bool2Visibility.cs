/*
 * Shows an element when a bound flag is true and collapses it when the flag is false; any non-bool
 * value, including null, leaves it visible.
 */
namespace BRALADOR.Common.Converter
{
    using System;
    using System.Globalization;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Data;

    /// <summary>
    /// A Converter to change the Visibility of an ui element depending on a bool property.
    /// </summary>
    public class Bool2Visibility : IValueConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object value,
                             Type targetType,
                             object parameter,
                             CultureInfo culture)
        {
            if (value is bool)
            {
                return (bool)value ? Visibility.Visible : Visibility.Collapsed;
            }

            // Defaulting to Visible keeps the element shown while the bound value is still null or
            // of another type.
            return Visibility.Visible;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ConvertBack(object value,
                                  Type targetType,
                                  object parameter,
                                  CultureInfo culture)
        {
            // ConvertBack turns the element's visibility back into the flag: Visible gives true,
            // Hidden or Collapsed false, and a value of another type true.
            if (value is Visibility)
            {
                return (Visibility)value == Visibility.Visible;
            }

            return true;
        }
    }
}
