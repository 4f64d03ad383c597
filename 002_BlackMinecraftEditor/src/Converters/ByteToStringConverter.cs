/*
 * Shows a byte as text, with an optional format string parameter, and parses edited text back into
 * a byte, giving null when it cannot.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Black.Minecraft.Editor.Converters
{
    public class ByteToStringConverter : IValueConverter
    {
        #region Method(s) IValueConverter
        public object Convert(object value, Type targetType, object parameter, CultureInfo language)
        {
            if (value != null)
            {
                if (parameter != null && parameter is string && !string.IsNullOrWhiteSpace((string)parameter))
                {
                    byte byteValue = ((byte)value);
                    return byteValue.ToString((string)parameter);
                }
                else
                {
                    return ((byte)value).ToString();
                }
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo language)
        {
            byte byteValue;

            // NumberStyles.Integer allows only whitespace and a leading sign, with no group
            // separators or decimals. Text outside 0 to 255, such as "300", fails TryParse, so
            // null is returned.
            if (value != null && byte.TryParse(value.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out byteValue))
            {
                return byteValue;
            }

            return null;
        }
        #endregion
    }
}
