/*
 * Shows a short as text, with an optional format string parameter, and parses edited text back
 * into a short, giving null when it cannot.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Black.Minecraft.Editor.Converters
{
    public class ShortToStringConverter : IValueConverter
    {
        #region Method(s) IValueConverter
        public object Convert(object value, Type targetType, object parameter, CultureInfo language)
        {
            if (value != null)
            {
                if (parameter != null && parameter is string && !string.IsNullOrWhiteSpace((string)parameter))
                {
                    short shortValue = ((short)value);
                    return shortValue.ToString((string)parameter);
                }
                else
                {
                    return ((short)value).ToString();
                }
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo language)
        {
            short shortValue;

            // NumberStyles.Integer allows only whitespace and a sign. Text outside -32768 to
            // 32767, such as "40000", fails TryParse, so null is returned.
            if (value != null && short.TryParse(value.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out shortValue))
            {
                return shortValue;
            }

            return null;
        }
        #endregion
    }
}
