/*
 * WPF binding converter between an int mode and its display string, with both directions handled
 * by Helper. Convert gives an empty string for any input that is not an int. ConvertBack gives
 * null for any input that is not a string, and a string that is not found maps to mode 0.
 */
using System;
using System.Windows.Data;
using IxvoDor.Utility;

namespace IxvoDor.Converter
{
    public class ModeConverter : IValueConverter
    {

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if(value is int)
            {
                int mode = (int)value;

                return Helper.ConvertModeToString(mode); 
            }

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if(value is string)
            {
                string modeString = (string)value;

                return Helper.ConvertStringToMode(modeString);
            }

            return null;
        }

        #endregion
    }
}
