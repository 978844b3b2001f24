/*
 * Maps a bound collection to a Visibility: Visible when it holds no items and Collapsed otherwise,
 * with ConvertBack applying the same test to whatever value it receives.
 */
namespace BRALADOR.Common.Converter
{
    using System;
    using System.Collections;
    using System.Globalization;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Data;

    /// <summary>
    /// A converter to set the Visibility of a collection, which is visible, if
    /// there are no items in the collection.
    /// </summary>
    public class EmptyCollection2Visibility : IValueConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any ICollection works, so arrays, lists and non-generic collections are all
            // accepted; for example, an empty list shows the element and a list of 3 items
            // collapses it.
            if (value is ICollection)
            {
                var collection = value as ICollection;
                return collection.Count.Equals(0) ? Visibility.Visible : Visibility.Collapsed;
            }

            // Null or a value that is not an ICollection falls through to Visible, which is the
            // same result as an empty collection.
            return Visibility.Visible;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is ICollection)
            {
                var collection = value as ICollection;
                return collection.Count.Equals(0) ? Visibility.Visible : Visibility.Collapsed;
            }

            return Visibility.Visible;
        }
    }
}
