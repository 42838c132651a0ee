/*
 * Implements the shared file contract on Android and registers itself with the Xamarin.Forms
 * dependency service, so shared code can resolve it. The save, load, delete and copy methods take
 * a bare file name and a DirectoryMode. They turn it into a full path through CreatePathToFile,
 * which asks GetPath for the folder and creates that folder on demand. Exists builds its path
 * directly from GetPath and never creates folders. Delete and Copy run only after Exists has found
 * the file. The cache, listing and download methods ignore DirectoryMode and use fixed locations.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Runtime;
using Java.Interop;
using VKalkulator.WeitereApps;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

[assembly: Xamarin.Forms.Dependency(typeof(VKalkulator.Droid.FileHandler))]
namespace VKalkulator.Droid
{
    public class FileHandler : IFileHandler
    {
        public async Task SaveTextAsync(string filename, string text, DirectoryMode mode = DirectoryMode.Documents)
        {
            // File.CreateText overwrites an existing file, so each save replaces the whole content
            // instead of appending to it.
            var path = CreatePathToFile(filename, mode);

            using (var sw = File.CreateText(path))
            {
                await sw.WriteAsync(text);
            }
        }

        public async Task SaveStreamAsync(string filename, Stream source, DirectoryMode mode = DirectoryMode.Documents)
        {
            var path = CreatePathToFile(filename, mode);

            // File.Create overwrites any existing file. CopyToAsync copies from the source's
            // current position, so a stream that has already been read must be rewound first.
            using (var destination = File.Create(path))
            {
                await source.CopyToAsync(destination);
            }
        }

        public async Task<string> LoadTextAsync(string filename, DirectoryMode mode = DirectoryMode.Documents)
        {  
            // The folder is created even on a read. A missing file still makes File.OpenText throw
            // FileNotFoundException; the method never returns null or an empty string for it.
            var path = CreatePathToFile(filename, mode);

            using (var sr = File.OpenText(path))
            {
                return await sr.ReadToEndAsync();
            }
        }

        public void Delete(string filename, DirectoryMode mode = DirectoryMode.Documents)
        {
            // A missing file is silently skipped, so callers cannot tell a deleted file from one
            // that never existed.
            if (this.Exists(filename, mode))
            {
                var path = CreatePathToFile(filename, mode);
                File.Delete(path);
            }
        }

        public void Copy(string sourcefilename, string targetFolder, DirectoryMode mode = DirectoryMode.Documents)
        {
            // Only the bare file name is appended to targetFolder. File.Copy without the overwrite
            // flag throws IOException if that target already exists. A missing source does
            // nothing.
            if (this.Exists(sourcefilename, mode))
            {
                var sourcePath = CreatePathToFile(sourcefilename, mode);
                File.Copy(sourcePath, System.IO.Path.Combine(targetFolder, sourcefilename));
            }
        }

        public bool Exists(string filename, DirectoryMode mode = DirectoryMode.Documents)
        {
            // Unlike CreatePathToFile, this never creates the folder, so a mode whose folder is
            // absent simply yields false.
            var path = Path.Combine(this.GetPath(mode), filename);
            return File.Exists(path);
        }

        public string GetPath(DirectoryMode mode = DirectoryMode.Documents)
        {
            // A DirectoryMode value outside the three cases matches no branch and leaves this
            // initial empty string as the result.
            var returnPath = string.Empty;

            switch (mode)
            {
                case DirectoryMode.Documents:
                    returnPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
                    break;
                case DirectoryMode.ExpansionFiles:
                    // Builds a folder under the external storage root, of the form
                    // <root>/Android/obb/<package name>.
                    returnPath = Path.Combine(global::Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, "Android", "obb", Android.App.Application.Context.ApplicationInfo.PackageName);
                    break;
                case DirectoryMode.OldScoreDBLocation:
                    returnPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
                    returnPath = returnPath.Replace(Path.DirectorySeparatorChar + "files", "");
                    returnPath = Path.Combine(returnPath, "databases");
                    break;
            }

            return returnPath;
        }

        private string CreatePathToFile(string filename, DirectoryMode mode = DirectoryMode.Documents)
        {
            string path = GetPath(mode);

            // Directory.CreateDirectory also creates any missing parent folders along the path.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            return Path.Combine(path, filename);
        }

        public string WriteFileToCache(string fileName, byte[] data, bool overrideOldFile = false)
        {
            // The file goes into the app's cache directory, which Android may clear at any time,
            // so the returned path suits immediate use.
            var fileNameCached = Path.Combine(Forms.Context.CacheDir.Path, fileName);

            if (overrideOldFile)
            {
                if (System.IO.File.Exists(fileNameCached))
                {
                    System.IO.File.Delete(fileNameCached);
                }
            }

            // Without overrideOldFile, an existing cached file is kept as is and the new data is
            // dropped, but its path is still returned.
            if (!System.IO.File.Exists(fileNameCached))
            {

                // FileMode.CreateNew throws IOException if the file appears between the existence
                // check and this call.
                using (var stream = new FileStream(fileNameCached, FileMode.CreateNew))
                {
                    stream.Write(data, 0, data.Length);
                }
            }

            return fileNameCached;
        }

        public string GetPersonalAppFolder()
        {
            return System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);

        }

        public string[] GetFiles()
        {
            // Lists only the top-level files of the documents folder, as bare names. These match
            // what the mode-based methods expect with DirectoryMode.Documents.
            return Directory.GetFiles(GetPersonalAppFolder()).Select(x => Path.GetFileName(x)).ToArray();
        }

        public string GetDownloadFolder() {
            // Points to the shared public Downloads folder on external storage, not to an
            // app-private folder.
            return global::Android.OS.Environment.GetExternalStoragePublicDirectory(global::Android.OS.Environment.DirectoryDownloads).AbsolutePath; 
        }

    }
}
