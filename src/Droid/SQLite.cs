/*
 * Opens SQLite connections to one fixed database file in the app's documents folder; GetConnection
 * takes its path from GetLocation.
 */
using System;
using SQLite;
using VKalkulator.WeitereApps;

[assembly: Xamarin.Forms.Dependency(typeof(VKalkulator.Droid.SQLite))]
namespace VKalkulator.Droid
{
    public class SQLite : ISQLite
    {        
        public SQLiteConnection GetConnection(string dbname = null)
        {
            var dbLocation = GetLocation(dbname);

            // The second argument is sqlite-net's storeDateTimeAsTicks, so DateTime columns are
            // stored as ticks.
            return new SQLiteConnection(dbLocation, true);
        }

        public string GetLocation(string dbname = null)
        {
            var path = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            return System.IO.Path.Combine(path, "Fragenkatalog.db");
        }
    }
}
