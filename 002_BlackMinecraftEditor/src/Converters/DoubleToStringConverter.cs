/*
 * Shows a double as text, with an optional format string parameter, and parses edited text back,
 * giving null when the text is not a number.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Black.Minecraft.Editor.Converters
{
    public class DoubleToStringConverter : IValueConverter
    {
        #region Method(s) IValueConverter
        public object Convert(object value, Type targetType, object parameter, CultureInfo language)
        {
            if (value != null)
            {
                if (parameter != null && parameter is string && !string.IsNullOrWhiteSpace((string)parameter))
                {
                    double doubleValue = ((double)value);
                    return doubleValue.ToString((string)parameter);
                }
                else
                {
                    // Without a parameter the value is formatted with the thread's current culture
                    // rather than the language argument.
                    return ((double)value).ToString();
                }
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo language)
        {
            double doubleValue;

            // Commas are turned into dots and the text is then read with the invariant culture, so
            // "3,5" and "3.5" both give 3.5.
            if (value != null && double.TryParse(value.ToString().Replace(",", "."), NumberStyles.Any, CultureInfo.InvariantCulture, out doubleValue))
            {
                return doubleValue;
            }

            return null;
        }
        #endregion
    }
}
