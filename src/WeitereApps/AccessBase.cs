using SQLite;

namespace VKalkulator.WeitereApps
{
    /// <summary>
    /// Base of the database access classes: one connection to the app's database per instance.
    /// </summary>
    public abstract class AccessBase
    {
        private SQLiteConnection database;

        protected SQLiteConnection GetDatabase()
        {
            if (database == null)
            {
                database = TalvoraHelper.GetService<ISQLite>().GetConnection();
            }
            return database;
        }
    }
}
