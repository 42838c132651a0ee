/*
 * Contract for testing whether a web service connection is possible and for fetching a result
 * async for a Store and an sThemaId.
 */
using System.Threading.Tasks;

namespace VKalkulator.WeitereApps
{
    public interface IWebServiceAccess
    {
        bool ConnectionPossible();
        Task<WebServiceThemenDeviceResult> GetThemenDevice3Async(Store store, string sThemaId);
    }
}
