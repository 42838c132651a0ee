using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace VKalkulator.WeitereApps
{
    /// <summary>
    /// handles the access to the webservice
    /// </summary>
    public class WebServiceAccess : IWebServiceAccess
    {
        /// <summary>
        /// Webservice method for the change log
        /// </summary>
        private const string Soap_GetChangeLog2 = "GetChangeLog2";

        /// <summary>
        /// Webservice method for the theme (themen) 3rd party apps
        /// </summary>
        private const string Soap_GetThemenDevice3 = "GetThemenDevice3";

        /// <summary>
        /// checks if connection is available
        /// </summary>
        /// <returns>true if connection possible, otherwise false</returns>
        public bool ConnectionPossible()
        {
            // Needs internet, and also either WiFi or the user's setting that allows mobile data
            // transfer.
            if (TalvoraHelper.GetService<INetworkHandler>().IsInternetAvailable() &&
                (TalvoraHelper.GetService<INetworkHandler>().IsWiFiEnabled() || TalvoraHelper.GetService<ISettingsHandler>().GetSettings().DatatransferMobile))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// gets versions information for the device
        /// </summary>
        /// <param name="store">store type</param>
        /// <param name="sThemaId">thema id, should only send 1 as thema id</param>
        /// <returns>xml</returns>
        public async System.Threading.Tasks.Task<WebServiceThemenDeviceResult> GetThemenDevice3Async(Store store, string sThemaId)
        {
            var result = await TalvoraHelper.GetService<IWebServiceConnector>().SendRequest(
                Soap_GetThemenDevice3, new KeyValuePair<string, string>[] { new KeyValuePair<string, string>("iDevice", ((int)this.StoreNameToWebServiceDeviceType(store)).ToString()), new KeyValuePair<string, string>("sThemaId", sThemaId) });

            // Each text node inside an element named "string" holds one app record, whatever its
            // namespace.
            var xThemes = result
                .Root
                .DescendantNodes()
                .Where(x => x is XText && x.Parent.Name.LocalName == "string").Cast<XText>();

            // A LINQ query is never null, so this check never returns; no results give an empty
            // list instead.
            if (xThemes == null)
            {
                return null;
            }

            var webServiceResult = new WebServiceThemenDeviceResult();
            // A record has the form "id|title|link|icon|area"; all fields except the id are
            // base64.
            var splittedStrings = xThemes.Select(themaNode => themaNode.Value.Split('|'));

            foreach (var splittedString in splittedStrings)
            {
                // Fewer than 5 fields throws away the whole result rather than skipping one
                // record. Extra fields are ignored.
                if (splittedString.Length < 5)
                {
                    // incompatible result from webservice --> return
                    return null;
                }

                webServiceResult.Themen.Add(new WebServiceThemenDeviceResultItem
                {
                    obj_id = splittedString[0],
                    Titel = Decode(splittedString[1], System.Text.Encoding.UTF8),
                    AppStoreLink = Decode(splittedString[2], System.Text.Encoding.UTF8),
                    IconBlob = Convert.FromBase64String(splittedString[3]),
                    Gebiet = Decode(splittedString[4], System.Text.Encoding.UTF8)
                });
            }

            return webServiceResult;
        }

        /// <summary>
        /// gets the webservice return object name
        /// </summary>
        /// <param name="wsMethod">webservice method name</param>
        /// <returns>webservice method result name</returns>
        private string GetSoapResult(string wsMethod)
        {
            return string.Format("{0}Result", wsMethod);
        }

        /// <summary>
        /// decodes a string
        /// </summary>
        /// <param name="encoded">string to decode</param>
        /// <param name="encoding">encoding to use</param>
        /// <returns>decoded string</returns>
        private string Decode(string encoded, System.Text.Encoding encoding)
        {
            // Text fields are sent as base64 so that '|' characters in them cannot break the
            // split.
            var decodedBytes = Convert.FromBase64String(encoded);
            return encoding.GetString(decodedBytes, 0, decodedBytes.Length);
        }

        /// <summary>
        /// encodes a string
        /// </summary>
        /// <param name="decoded">string to encode</param>
        /// <returns>encoded string</returns>
        private string Encode(string decoded)
        {
            var codedBytes = System.Text.Encoding.UTF8.GetBytes(decoded);
            return Convert.ToBase64String(codedBytes, 0, codedBytes.Length);
        }

        /// <summary>
        /// convert generic store name into webservice device type
        /// </summary>
        /// <param name="store">generic store name</param>
        /// <returns>webservice device type</returns>
        private WebServiceDeviceType StoreNameToWebServiceDeviceType(Store store)
        {
            switch (store)
            {
                // Unknown stores and any store value not listed below ask for the data of all
                // devices.
                case Store.Unbekannt:
                    return WebServiceDeviceType.Alle;

                case Store.GooglePlay:
                    return WebServiceDeviceType.Android;

                case Store.Amazon:
                    return WebServiceDeviceType.Amazon;

                case Store.AmazonUnderground:
                    return WebServiceDeviceType.Amazon;

                case Store.iTunes:
                    return WebServiceDeviceType.IPhone;

                case Store.Windows:
                    return WebServiceDeviceType.WIN8;

                default:
                    return WebServiceDeviceType.Alle;
            }
        }
    }
}
