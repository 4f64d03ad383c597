/*
 * Shortens long text for display to a length given by the converter parameter and adds an
 * ellipsis; text going back is not changed.
 */
using System;
using System.Windows.Data;

namespace Black.Minecraft.Editor.Converters
{
    public class StringTruncateConverter : IValueConverter
    {
        #region Method(s) IValueConverter
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo language)
        {
            int length = -1;

            // The parameter must parse to a positive int. The text keeps length + 1 characters and
            // then gets "...", so with parameter 5, "abcdefgh" becomes "abcdef...". Text of length
            // + 1 characters or fewer is returned unchanged.
            if (value != null && parameter != null && int.TryParse(parameter.ToString(), out length) && length > 0 && value.ToString().Length > (length + 1))
            {
                return value.ToString().Substring(0, length + 1) + "...";
            }

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo language)
        {
            return value;
        }
        #endregion
    }
}
