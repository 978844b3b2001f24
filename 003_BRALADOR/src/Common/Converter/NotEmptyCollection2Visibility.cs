/*
 * Maps a bound collection to the inverse of the empty case: Visible once it holds at least one
 * item and Collapsed when it is empty, with ConvertBack running the same test.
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
    /// there are at least one items in the collection.
    /// </summary>
    public class NotEmptyCollection2Visibility : IValueConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A count of 0 gives Collapsed and any larger count gives Visible; for example, a list
            // of 2 items shows the element.
            if (value is ICollection)
            {
                var collection = value as ICollection;
                return collection.Count.Equals(0) ? Visibility.Collapsed : Visibility.Visible;
            }

            // Null or a non-ICollection value collapses the element, so nothing shows until an
            // actual collection is bound.
            return Visibility.Collapsed;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is ICollection)
            {
                var collection = value as ICollection;
                return collection.Count.Equals(0) ? Visibility.Collapsed : Visibility.Visible;
            }

            return Visibility.Collapsed;
        }
    }
}
