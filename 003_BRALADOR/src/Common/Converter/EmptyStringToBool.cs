/*
 * Multi-binding converter that yields true when the first bound value has non-empty text or the
 * second bound value is anything other than boolean true; conversion back is not supported.
 */
namespace BRALADOR.Common.Converter
{
    using System;
    using System.Globalization;
    using System.Runtime.CompilerServices;
    using System.Windows.Data;

    /// <summary>
    /// Returns true, if the first value is a non empty string or the second value is not true.
    /// </summary>
    public class EmptyStringToBool : IMultiValueConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object[] value,
                             Type targetType,
                             object parameter,
                             CultureInfo culture)
        {
            // Both slots must be non-null, because ToString and Equals are called on them. For
            // example, ("", true) gives false, ("", false) gives true and ("abc", true) gives
            // true. Only a boxed true counts as true.
            return (!value[0].ToString().Equals("") || !value[1].Equals(true));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        object[] IMultiValueConverter.ConvertBack(object value,
                                                  Type[] targetTypes,
                                                  object parameter,
                                                  CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
