/*
 * Contract for loading WeitereAppsGebiet lists async with an update flag, checking stored data and
 * update need, and building a store link for a WeitereApp.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace VKalkulator.WeitereApps
{
    public interface IWeitereAppsHandler
    {
        Task<List<WeitereAppsGebiet>> LoadWeitereAppsAsync(bool update);

        bool HasDbData();
        bool UpdateRequired();
        string GetAppStoreLink(WeitereApp app);
    }
}
