/*
 * Shows a long as text, with an optional format string parameter, and parses edited text back into
 * a long, giving null when it cannot.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Black.Minecraft.Editor.Converters
{
    public class LongToStringConverter : IValueConverter
    {
        #region Method(s) IValueConverter
        public object Convert(object value, Type targetType, object parameter, CultureInfo language)
        {
            if (value != null)
            {
                if (parameter != null && parameter is string && !string.IsNullOrWhiteSpace((string)parameter))
                {
                    long longValue = ((long)value);
                    return longValue.ToString((string)parameter);
                }
                else
                {
                    return ((long)value).ToString();
                }
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo language)
        {
            long longValue;

            // Dots are removed before parsing, and NumberStyles.Any with the invariant culture
            // accepts commas as group separators, so both "1.234" and "1,234" give 1234.
            if (value != null && long.TryParse(value.ToString().Replace(".",""), NumberStyles.Any, CultureInfo.InvariantCulture, out longValue))
            {
                return longValue;
            }

            return null;
        }
        #endregion
    }
}
