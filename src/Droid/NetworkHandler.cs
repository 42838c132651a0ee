/*
 * Answers two network questions for shared code, using Android system services fetched from
 * MainActivity.Context: whether the Wi-Fi radio is switched on, and whether an active connection
 * exists.
 */
using Android.Content;
using Android.Net.Wifi;
using Android.Net;
using VKalkulator.WeitereApps;

[assembly: Xamarin.Forms.Dependency(typeof(VKalkulator.Droid.NetworkHandler))]
namespace VKalkulator.Droid
{
    public class NetworkHandler : INetworkHandler
    {
        public bool IsWiFiEnabled()
        {
            var wifiManager = (WifiManager)(MainActivity.Context.GetSystemService(Context.WifiService));

            if (wifiManager.IsWifiEnabled)
            {
                return true;
            }
            return false;

        }

        public bool IsInternetAvailable()
        {
            var connMgr = (ConnectivityManager)(MainActivity.Context.GetSystemService(Context.ConnectivityService));
            var activeConnection = connMgr.ActiveNetworkInfo;
            // With no active network, ActiveNetworkInfo is null, which counts as offline. A
            // connected network does not prove that any particular server is reachable.
            return (activeConnection != null) && activeConnection.IsConnected;
        }
    }
}
