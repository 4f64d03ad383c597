/*
 * Shows any value as lower-case text through its ToString, using the current culture's casing
 * rules; null passes through.
 */
using System;
using System.Windows.Data;

namespace Black.Minecraft.Editor.Converters
{
    public class StringToLowerCaseConverter : IValueConverter
    {
        #region Method(s) IValueConverter
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo language)
        {
            if (value != null)
            {
                return value.ToString().ToLower();
            }
            return value;
        }

        /// <summary>
        /// Edited text is returned exactly as typed, so the original casing is never restored.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo language)
        {
            return value;
        }
        #endregion
    }
}
