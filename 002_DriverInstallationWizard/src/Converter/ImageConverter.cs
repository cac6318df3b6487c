/*
 * Turns a non-empty string into a BitmapImage for WPF binding, treating the string as a relative
 * URI; conversion runs one way only.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Media.Imaging;

namespace DriverInstallationWizard.Converter
{
    class ImageConverter:IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string strImgSource = (string)value;
            // Null or empty input yields null, so no image is created.
            if (!string.IsNullOrEmpty(strImgSource))
            {
                var t = new BitmapImage(new Uri(strImgSource, UriKind.Relative));
                return t;
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
