/*
 * Contract for loading and saving WeitereApp lists, checking for stored data, reading the last
 * update time, and a debug call that sets an update as needed.
 */
using System;
using System.Collections.Generic;

namespace VKalkulator.WeitereApps
{
    public interface IWeitereAppAccess
    {
        List<WeitereApp> GetWeitereApps();
        void SaveWeitereApps(List<WeitereApp> apps);

        bool HasDbData();
        DateTime GetLastUpdateTime();
        void Debug_SetUpdateNeeded();
    }
}
