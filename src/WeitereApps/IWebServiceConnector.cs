/*
 * Contract for calling a named web service method with string key-value parameters and receiving
 * the reply as an XDocument.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace VKalkulator.WeitereApps
{
    public interface IWebServiceConnector
    {
        Task<XDocument> SendRequest(string wsMethod, params KeyValuePair<string, string>[] parameter);
    }
}
