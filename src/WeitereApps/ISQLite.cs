/*
 * Contract for opening a SQLite connection and reporting the database file location, each taking
 * an optional name.
 */
using SQLite;

namespace VKalkulator.WeitereApps
{
    public interface ISQLite
    {
        SQLiteConnection GetConnection(string dbname = null);
        string GetLocation(string dbname = null);
    }
}
