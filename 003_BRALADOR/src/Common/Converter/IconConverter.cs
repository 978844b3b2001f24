/*
 * Maps a checkbox state to an icon key string: "UnCheck" when true and "Check" when false or null;
 * conversion back is not supported.
 */
namespace BRALADOR.Common.Converter
{
    using System;
    using System.Globalization;
    using System.Runtime.CompilerServices;
    using System.Windows.Data;

    /// <summary>
    /// A Converter for Changing an (checkbox) Icon depending on the checkbox state.
    /// </summary>
    public class IconConverter : IValueConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object value,
                             Type targetType,
                             object parameter,
                             CultureInfo culture)
        {
            // Null counts as unchecked, while a non-null value that is not a bool throws
            // InvalidCastException on the unboxing cast; a bool? holding true works, but the
            // string "True" does not.
            bool convertParameter = value != null && (bool)value;
            if (convertParameter)
                return "UnCheck";
            else
                return "Check";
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
