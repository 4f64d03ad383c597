/*
 * Maps a bool to Visible or Collapsed for WPF bindings and back again, with an optional "invert"
 * converter parameter that flips the bool in both directions.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Black.Minecraft.Editor.Converters
{
    public class BoolToVisibilityConverter : IValueConverter
    {
        #region Method(s) IValueConverter
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo language)
        {
            if (value is bool)
            {
                bool boolValue = (bool)value;

                // The parameter matches "invert" in any letter case. Any other string, or a
                // non-string, leaves the bool as it is, so true gives Visible and false gives
                // Collapsed.
                if (parameter is string && !string.IsNullOrWhiteSpace((string)parameter) && parameter.ToString().ToLower() == "invert")
                {
                    boolValue = !boolValue;
                }

                if (boolValue)
                {
                    return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }

            // Values that are not bool, such as null, are passed through unchanged.
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo language)
        {
            if (value is Visibility)
            {
                bool boolValue = false;

                Visibility visibilityValue = (Visibility)value;

                // Only Visible counts as true. Hidden and Collapsed both become false before any
                // inversion, so Hidden with "invert" gives true.
                if (visibilityValue == Visibility.Visible)
                {
                    boolValue = true;
                }

                if (parameter is string && !string.IsNullOrWhiteSpace((string)parameter) && parameter.ToString().ToLower() == "invert")
                {
                    boolValue = !boolValue;
                }

                return boolValue;
            }

            return value;
        }
        #endregion
    }
}
