/*
 * Shows an int as text, with an optional format string parameter, and parses edited text back into
 * an int, giving null when it cannot.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Black.Minecraft.Editor.Converters
{
    public class IntegerToStringConverter : IValueConverter
    {
        #region Method(s) IValueConverter
        public object Convert(object value, Type targetType, object parameter, CultureInfo language)
        {
            if (value != null)
            {
                if (parameter != null && parameter is string && !string.IsNullOrWhiteSpace((string)parameter))
                {
                    int intValue = ((int)value);
                    return intValue.ToString((string)parameter);
                }
                else
                {
                    return ((int)value).ToString();
                }
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo language)
        {
            int intValue;

            // Dots are removed before parsing, and NumberStyles.Any with the invariant culture
            // accepts commas as group separators, so both "5.000" and "5,000" give 5000.
            if (value != null && int.TryParse(value.ToString().Replace(".",""), NumberStyles.Any, CultureInfo.InvariantCulture, out intValue))
            {
                return intValue;
            }

            return null;
        }
        #endregion
    }
}
