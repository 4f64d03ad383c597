/*
 * Shows a decimal as text, with an optional format string parameter, and parses edited text back,
 * giving null when the text is not a number.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Black.Minecraft.Editor.Converters
{
    public class DecimalToStringConverter : IValueConverter
    {
        #region Method(s) IValueConverter
        public object Convert(object value, Type targetType, object parameter, CultureInfo language)
        {
            if (value != null)
            {
                if (parameter != null && parameter is string && !string.IsNullOrWhiteSpace((string)parameter))
                {
                    decimal decimalValue = ((decimal)value);
                    return decimalValue.ToString((string)parameter);
                }
                else
                {

                    // Without a parameter the value is formatted with the thread's current culture
                    // rather than the language argument.
                    return ((decimal)value).ToString();
                }
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo language)
        {
            decimal decimalValue;

            // Commas are turned into dots and the text is then read with the invariant culture, so
            // "2,75" and "2.75" both give 2.75m.
            if (value != null && decimal.TryParse(value.ToString().Replace(",", "."), NumberStyles.Any, CultureInfo.InvariantCulture, out decimalValue))
            {
                return decimalValue;
            }

            return null;
        }
        #endregion
    }
}
