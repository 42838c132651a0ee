// Replacement for the publisher's web service: answers GetThemenDevice3 from apps.xml, on
// 127.0.0.1 (port from the command line, 5080 by default).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Xml.Linq;

namespace WebService
{
    public static class Program
    {
        static readonly XNamespace Ns = "http://tempuri.org/";

        /// <summary>
        /// Serves the apps of the data file until the listener is stopped.
        /// </summary>
        public static HttpListener Start(int port, string appsFile)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Prefixes.Add($"http://localhost:{port}/");
            listener.Start();
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = await listener.GetContextAsync();
                    }
                    catch (Exception) when (!listener.IsListening)
                    {
                        break;
                    }
                    Answer(context, appsFile);
                }
            });
            return listener;
        }

        /// <summary>
        /// GetThemenDevice3 (form fields iDevice, sThemaId): one string per app of the device, or
        /// of all devices for -1, as id|title|link|icon|area with all but the id in base64.
        /// </summary>
        static void Answer(HttpListenerContext context, string appsFile)
        {
            using (var response = context.Response)
            {
                if (context.Request.Url.AbsolutePath != "/GetThemenDevice3")
                {
                    response.StatusCode = 404;
                    return;
                }

                string body;
                using (var reader = new StreamReader(context.Request.InputStream))
                {
                    body = reader.ReadToEnd();
                }
                var device = HttpUtility.ParseQueryString(body)["iDevice"];

                var folder = Path.GetDirectoryName(appsFile);
                var apps = XDocument.Load(appsFile).Root.Elements("App")
                    .Where(a => device == "-1" || (string)a.Attribute("Device") == device)
                    .Select(a => new XElement(Ns + "string", string.Join("|",
                        (string)a.Attribute("Id"),
                        Encode((string)a.Attribute("Titel")),
                        Encode((string)a.Attribute("Link")),
                        Convert.ToBase64String(File.ReadAllBytes(Path.Combine(folder, "icons", (string)a.Attribute("Icon")))),
                        Encode((string)a.Attribute("Gebiet")))));

                var bytes = Encoding.UTF8.GetBytes(new XDocument(new XElement(Ns + "ArrayOfString", apps)).ToString());
                response.ContentType = "text/xml; charset=utf-8";
                response.OutputStream.Write(bytes, 0, bytes.Length);
            }
        }

        static string Encode(string text) => Convert.ToBase64String(Encoding.UTF8.GetBytes(text));

        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : 5080;
            Start(port, Path.Combine(AppContext.BaseDirectory, "apps.xml"));
            Console.WriteLine($"Serving http://127.0.0.1:{port}/GetThemenDevice3");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
