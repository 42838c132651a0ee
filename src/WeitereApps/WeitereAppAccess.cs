using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;

namespace VKalkulator.WeitereApps
{
    /// <summary>
    /// access to the other apps stored in the database
    /// </summary>
    public class WeitereAppAccess : AccessBase, IWeitereAppAccess
    {
        public WeitereAppAccess()
        {
            GetDatabase().CreateTable<WeitereApp>(CreateFlags.None);
        }

        public List<WeitereApp> GetWeitereApps()
        {
            return GetDatabase().Table<WeitereApp>().ToList();
        }

        /// <summary>
        /// Replaces all stored apps, stamping each with the current time.
        /// </summary>
        public void SaveWeitereApps(List<WeitereApp> apps)
        {
            var now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            apps.ForEach(a => a.LastUpdateTime = now);

            GetDatabase().DeleteAll<WeitereApp>();
            GetDatabase().InsertAll(apps);
        }

        public bool HasDbData()
        {
            return GetDatabase().Table<WeitereApp>().Count() > 0;
        }

        /// <summary>
        /// The newest stamp in local time, DateTime.MinValue when nothing is stored.
        /// </summary>
        public DateTime GetLastUpdateTime()
        {
            var apps = GetWeitereApps();
            if (apps.Count == 0)
            {
                return DateTime.MinValue;
            }
            return DateTimeOffset.FromUnixTimeSeconds(apps.Max(a => a.LastUpdateTime)).LocalDateTime;
        }

        /// <summary>
        /// Sets every stamp back to 1970, so the next start updates the apps.
        /// </summary>
        public void Debug_SetUpdateNeeded()
        {
            var apps = GetWeitereApps();
            apps.ForEach(a => a.LastUpdateTime = 0);
            GetDatabase().UpdateAll(apps);
        }
    }
}
