/*
 * Supplies shared code with an HttpClient that sends requests through ModernHttpClient's native
 * handler; every call builds a new client.
 */
using System.Net.Http;
using Java.Net;
using ModernHttpClient;
using VKalkulator.WeitereApps;

[assembly: Xamarin.Forms.Dependency(typeof(VKalkulator.Droid.HttpClientHandler))]
namespace VKalkulator.Droid
{
    public class HttpClientHandler : IHttpClientHandler
    {
        public HttpClient GetClient()
        {
            return new HttpClient(new NativeMessageHandler());
        }
    }
}
