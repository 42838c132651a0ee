/*
 * Contract for reading embedded resources as streams, either from a given assembly or by name
 * alone. It also loads an XML icon mapping and, from configuration, image sources, a style string
 * and a font stream.
 */
using System.IO;
using System.Reflection;
using System.Xml.Linq;

using Xamarin.Forms;

namespace VKalkulator.WeitereApps
{
    /// <summary>
    /// Source: https://devblogs.microsoft.com/xamarin/share-images-fonts-files-between-projects/#embed-a-file-into-your-library
    /// 
    /// </summary>
    public interface IEmbeddedResourceHandler
    {

        Stream LoadResourceStream(Assembly assembly, string resourceName);
        Stream LoadResourceStream(string resourceName);

        XDocument LoadWeitereAppsGebieteIconMapping();

        ImageSource LoadImageSourceFromConfig(string fileName);

        string LoadFrageStyleFromConfig();
        Stream LoadFontFileFromConfig();
    }
}
