using System.IO;
using System.Threading.Tasks;

namespace VKalkulator.WeitereApps
{
    /// <summary>
    /// Puts the database that ships with the app where ISQLite opens it.
    /// </summary>
    public class DbFileHandler : IDbFileHandler
    {
        public bool Upgraded { get; set; }

        /// <summary>
        /// Returns when the copy is finished, so the database can be opened right after.
        /// </summary>
        public void CopyDbToFileSystemAsync()
        {
            var fileName = Path.GetFileName(TalvoraHelper.GetService<ISQLite>().GetLocation());
            using (var source = TalvoraHelper.GetService<IEmbeddedResourceHandler>().LoadResourceStream(fileName))
            {
                // Run on the thread pool, so waiting here cannot block the awaits inside.
                Task.Run(() => TalvoraHelper.GetService<IFileHandler>().SaveStreamAsync(fileName, source)).Wait();
            }
        }

        public bool DatabaseExists()
        {
            return File.Exists(TalvoraHelper.GetService<ISQLite>().GetLocation());
        }

        public bool DatabaseExists1()
        {
            return DatabaseExists();
        }
    }
}
