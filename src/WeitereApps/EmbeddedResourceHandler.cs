/*
 * Opens the files embedded in this assembly under the VKalkulator.Config. prefix. The overloads
 * that take only a name add the prefix and use this handler's own assembly. The helpers turn the
 * file into an XML document, a CSS string, an image source or the raw font stream.
 */
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using Xamarin.Forms;

namespace VKalkulator.WeitereApps
{
    /// <summary>
    /// Reads the files of the Config folder, which are embedded in this assembly.
    /// </summary>
    public class EmbeddedResourceHandler : IEmbeddedResourceHandler
    {
        private const string ConfigPrefix = "VKalkulator.Config.";

        public Stream LoadResourceStream(Assembly assembly, string resourceName)
        {
            // GetManifestResourceStream gives null when no resource has that exact name. The XML
            // and CSS helpers then throw when they read it.
            return assembly.GetManifestResourceStream(resourceName);
        }

        public Stream LoadResourceStream(string resourceName)
        {
            // For example, "FrageStyle.css" is looked up as "VKalkulator.Config.FrageStyle.css".
            return LoadResourceStream(typeof(EmbeddedResourceHandler).Assembly, ConfigPrefix + resourceName);
        }

        public XDocument LoadWeitereAppsGebieteIconMapping()
        {
            using (var stream = LoadResourceStream("WeitereAppsGebieteIconMapping.xml"))
            {
                return XDocument.Load(stream);
            }
        }

        public ImageSource LoadImageSourceFromConfig(string fileName)
        {
            return ImageSource.FromResource(ConfigPrefix + fileName, typeof(EmbeddedResourceHandler).Assembly);
        }

        public string LoadFrageStyleFromConfig()
        {
            using (var reader = new StreamReader(LoadResourceStream("FrageStyle.css")))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// The caller owns this stream and must dispose it. The helpers above dispose of their
        /// streams themselves.
        /// </summary>
        public Stream LoadFontFileFromConfig()
        {
            return LoadResourceStream("Vera.ttf");
        }
    }
}
