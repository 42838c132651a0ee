using System.IO;
using Xamarin.Forms;

namespace VKalkulator.WeitereApps
{
    public static class StreamExtension
    {
        public static byte[] ToByteArray(this Stream stream)
        {
            // A null stream gives null, not an empty array.
            if (stream == null)
            {
                return null;
            }
            else
            {
                byte[] bytes;
                using (var ms = new MemoryStream())
                {
                    // The stream is rewound first so a read stream is copied whole; this needs a
                    // seekable stream.
                    stream.Position = 0;
                    stream.CopyTo(ms);
                    bytes = ms.ToArray();
                }
                return bytes;
            }
        }

        public static ImageSource ToImageSource(this Stream stream)
        {
            if (stream != null)
            {
                // Each call to the factory gets a copy of the whole stream, so the image can be
                // loaded more than once.
                return ImageSource.FromStream(() => new MemoryStream(stream.ToByteArray()));
            }
            else
            {
                return null;
            }
        }
    }
}
