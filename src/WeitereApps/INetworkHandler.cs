/*
 * Contract for querying Wi-Fi state and internet connectivity on the device.
 */
namespace VKalkulator.WeitereApps
{
    public interface INetworkHandler
    {
        bool IsWiFiEnabled();
        bool IsInternetAvailable();
    }
}
