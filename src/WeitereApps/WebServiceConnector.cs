using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace VKalkulator.WeitereApps
{
    /// <summary>
    /// Calls the publisher's web service at the address of the app setting WebServiceUrl.
    /// </summary>
    public class WebServiceConnector : IWebServiceConnector
    {
        public const string WebServiceUrlKey = "WebServiceUrl";
        public const string DefaultWebServiceUrl = "http://localhost:5080";

        /// <summary>
        /// Posts the parameters as a form to address/method; an error status throws.
        /// </summary>
        public async Task<XDocument> SendRequest(string wsMethod, params KeyValuePair<string, string>[] parameter)
        {
            var address = (string)TalvoraHelper.GetService<ISettingsHandler>().GetAppPropertyValue(WebServiceUrlKey, DefaultWebServiceUrl);

            using (var client = TalvoraHelper.GetService<IHttpClientHandler>().GetClient())
            using (var response = await client.PostAsync(address.TrimEnd('/') + "/" + wsMethod, new FormUrlEncodedContent(parameter)))
            {
                response.EnsureSuccessStatusCode();
                return XDocument.Parse(await response.Content.ReadAsStringAsync());
            }
        }
    }
}
