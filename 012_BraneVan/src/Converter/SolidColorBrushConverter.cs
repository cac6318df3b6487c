/*
 * Value converter between Color and SolidColorBrush: Convert wraps a Color in a new brush, and
 * ConvertBack reads the colour back out of a brush.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace BraneVan.Converter
{
    public class SolidColorBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Color)
            {
                var color = (Color)value;
                return new SolidColorBrush(color);
            }

            // Any input that is not a Color, null included, yields an empty string instead of a
            // brush.
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is SolidColorBrush)
            {
                var solidColorBrush = (SolidColorBrush)value;
                return solidColorBrush.Color;
            }

            // Anything that is not a SolidColorBrush, null included, converts back to null.
            return null;
        }
    }
}
