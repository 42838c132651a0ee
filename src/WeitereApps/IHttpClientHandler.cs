/*
 * Contract for obtaining an HttpClient built by the platform.
 */
using System.Net.Http;

namespace VKalkulator.WeitereApps
{
    public interface IHttpClientHandler
    {
        HttpClient GetClient();
    }
}
