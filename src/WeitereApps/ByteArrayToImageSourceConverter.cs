using System;
using System.Globalization;
using Xamarin.Forms;

namespace VKalkulator.WeitereApps
{
    /// <summary>
    /// Converts a byte array to an image source
    /// </summary>
    public class ByteArrayToImageSourceConverter : IValueConverter
    {
        // converts model to view model
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value becomes a null array, and calling ToImageSource on it fails when the
            // image stream is created.
            return ((byte[])value).ToImageSource();
        }

        // converts view model to model
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only; writing back from the view is not supported and yields null.
            return null;
        }
    }
}
