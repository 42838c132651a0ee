/*
 * Contract for copying the database file to the file system, checking that it exists, and an
 * Upgraded flag.
 */
namespace VKalkulator.WeitereApps
{
    public interface IDbFileHandler
    {
        bool Upgraded { get; set; }
        void CopyDbToFileSystemAsync();
        bool DatabaseExists();

        bool DatabaseExists1();
    }
}
