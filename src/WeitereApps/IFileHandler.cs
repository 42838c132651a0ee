/*
 * Platform-neutral file contract resolved by shared code; FileHandler implements it on Android.
 * The mode-based methods default to DirectoryMode.Documents and take bare file names relative to
 * the folder GetPath returns. The remaining methods work on fixed folders.
 */
using System.IO;
using System.Threading.Tasks;

namespace VKalkulator.WeitereApps
{
    public interface IFileHandler
    {
        Task SaveTextAsync(string filename, string text, DirectoryMode mode = DirectoryMode.Documents);

        Task SaveStreamAsync(string filename, Stream source, DirectoryMode mode = DirectoryMode.Documents);

        Task<string> LoadTextAsync(string filename, DirectoryMode mode = DirectoryMode.Documents);

        bool Exists(string filename, DirectoryMode mode = DirectoryMode.Documents);

        void Delete(string filename, DirectoryMode mode = DirectoryMode.Documents);

        void Copy(string sourcefilename, string targetFolder, DirectoryMode mode = DirectoryMode.Documents);

        string GetPath(DirectoryMode mode = DirectoryMode.Documents);
        string[] GetFiles();

        /// <summary>
        /// Returns the full path of the cached file so it can be handed on to other APIs.
        /// </summary>
        string WriteFileToCache(string fileName, byte[] data, bool overrideOldFile = false);

        string GetPersonalAppFolder();

        string GetDownloadFolder();
    }
}
