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
            // ConvertBack applies the same test to the incoming value but returns a Visibility
            // rather than a bool, with Hidden instead of Collapsed: false gives Hidden, and true
            // or a non-bool value gives Visible.
            if (value is bool)
            {
                return (!(bool)value) ? Visibility.Hidden : Visibility.Visible;
            }

            return Visibility.Visible;
        }
    }
}
