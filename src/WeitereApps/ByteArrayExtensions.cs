/*
 * Extension helpers that turn a byte array into an image source, a memory stream or UTF-8 text.
 */
using System.IO;
using System.Text;
using Xamarin.Forms;

namespace VKalkulator.WeitereApps
{
    public static class ByteArrayExtensions
    {
        public static ImageSource ToImageSource(this byte[] image)
        {
            // The factory builds a fresh stream on each call, so the image can load again.
            return ImageSource.FromStream(() => image.ToStream());
        }

        public static Stream ToStream(this byte[] array)
        {
            return new MemoryStream(array);
        }

        public static string ConvertToString(this byte[] array)
        {
            return Encoding.UTF8.GetString(array, 0, array.Length);
        }
    }
}
