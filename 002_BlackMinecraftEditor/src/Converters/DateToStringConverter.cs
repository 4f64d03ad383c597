/*
 * Formats a DateTime as text for display, using the converter parameter as the format string when
 * one is given, and parses edited text back into a DateTime.
 */
using System;
using System.Windows.Data;

namespace Black.Minecraft.Editor.Converters
{
    public class DateToStringConverter : IValueConverter
    {
        #region Method(s) IValueConverter
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo language)
        {
            if (value != null)
            {
                // A non-blank parameter such as "dd/MM/yyyy" is used as the format; otherwise the
                // default ToString form is used. A non-null value that is not a DateTime makes the
                // cast throw.
                if (parameter != null && parameter is string && !string.IsNullOrWhiteSpace((string)parameter))
                {
                    DateTime datetime = ((DateTime)value);
                    return datetime.ToString((string)parameter);
                }
                else
                {
                    return ((DateTime)value).ToString();
                }
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo language)
        {
            if (value != null)
            {
                // DateTime.Parse reads the text with the thread's current culture, not the
                // language argument, and throws on text it cannot read.
                return DateTime.Parse(value.ToString());
            }

            return null;
        }
        #endregion
    }
}
