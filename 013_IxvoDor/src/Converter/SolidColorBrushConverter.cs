/*
 * Converts a WPF binding value from Color to SolidColorBrush. Convert wraps a Color in a new brush
 * and returns an empty string for any other value. ConvertBack returns a brush's Color, or null
 * when the value is not a SolidColorBrush.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace IxvoDor.Converter
{
    public class SolidColorBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Color)
            {
                Color color = ((Color)value);
                return new SolidColorBrush(color);
            }
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is SolidColorBrush)
            {
                SolidColorBrush brush = ((SolidColorBrush)value);
                return brush.Color;
            }
            return null;
        }
    }
}
