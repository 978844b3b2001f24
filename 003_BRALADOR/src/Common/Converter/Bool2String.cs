/*
 * Turns a bound flag into one of two fixed strings, chosen by the converter parameter, which names
 * the screen element. The strings cover button captions, view names, a header colour string and a
 * pair of key strings. Each case returns its first string when the value is true and its second
 * when it is false or null. A missing or unknown parameter gives "error", and conversion back is
 * not supported.
 */
namespace BRALADOR.Common.Converter
{
    using System;
    using System.Globalization;
    using System.Runtime.CompilerServices;
    using System.Windows.Data;

    /// <summary>
    /// Convert a bool Value, using the parameter string as the decission key. Return the defined string, if the key and value matches.
    /// </summary>
    public class Bool2String : IValueConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object value,
                             Type targetType,
                             object parameter,
                             CultureInfo culture)
        {
            // A non-string parameter, such as a number or an object, yields null here and
            // therefore the "error" text.
            var param = parameter as string;
            if (param != null)
            {
                switch (param)
                {
                    // Parameter matching is exact and case-sensitive, so "startstopbuttoncontent"
                    // reaches the default branch.
                    case "StartStopButtonContent":
                        {
                            // Null counts as false, but a non-null value that is not a bool throws
                            // InvalidCastException on the unboxing cast; every case below uses the
                            // same test.
                            if (value != null && (bool)value)
                            {
                                return "Stopp";
                            }
                            else
                            {
                                return "Start";
                            }
                        }
                    case "StartAskingButtonContent":
                        {
                            if (value != null && (bool)value)
                            {
                                return "Alle Prozess- werte stoppen";
                            }
                            else
                            {
                                return "Alle Prozess- werte starten";
                            }
                        }
                    case "StartLogButtonContent":
                        {
                            if (value != null && (bool)value)
                            {
                                return "Logging stoppen";
                            }
                            else
                            {
                                return "Logging starten";
                            }
                        }
                    case "ButtonContentStop":
                        {
                            if (value != null && (bool)value)
                            {
                                return "Ausführung stoppen";
                            }
                            else
                            {
                                return "Aus dem Medium laden";
                            }
                        }
                    case "Comm":
                        {
                            if (value != null && (bool)value)
                            {
                                return "Trennen";
                            }
                            else
                            {
                                return "Verbinden";
                            }
                        }
                    case "Userview":
                        {
                            if (value != null && (bool)value)
                            {
                                return "Benutzeransicht";
                            }
                            else
                            {
                                return "Standardansicht";
                            }
                        }
                    // Unlike the other cases, this returns colour text in #AARRGGBB form, so the
                    // binding target has to turn the string into a colour or brush, as WPF's type
                    // converters do for Brush and Color properties.
                    case "VariableHeaderColor":
                        {
                            if (value != null && (bool)value)
                            {
                                return "#FF034E41";
                            }
                            else
                            {
                                return "#FFC96B16";
                            }
                        }
                    // Both key strings are returned verbatim, so whatever consumes them must match
                    // them character for character.
                    case "CommButton":
                        {
                            if (value != null && (bool)value)
                            {
                                return "tccDetach";
                            }
                            else
                            {
                                return "tccAtatch";
                            }
                        }
                    // Unknown parameter names leave the switch here and reach the shared fallback
                    // below.
                    default:
                        break;
                }
            }

            // Returned for a null, non-string or unrecognised parameter, so a mistyped parameter
            // name shows up on screen as this text rather than as an exception.
            return "error";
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
