/*
 * Implements the file helper over the app's internal files folder: paths are built below it, an
 * asset can be copied in, and byte arrays are written asynchronously, with missing folders created
 * before each write.
 */
using System.IO;
using System.Threading.Tasks;
using Android.App;
using Pelmeto.BL.Interfaces;

namespace Pelmeto.Mitemex.Utils
{
    /// <summary>
    /// Files in the app's own data folder; the seed files come from the app's assets.
    /// </summary>
    public class FileHelper : ICustomFileHelper
    {
        string Root => Application.Context.FilesDir.AbsolutePath;

        public string ConstructPath(string fileName, string folder = "")
        {
            // A null folder is treated as empty, which places the file directly under the root.
            return Path.Combine(Root, folder ?? "", fileName);
        }

        public bool Exists(string path)
        {
            // Counts folders as well as files.
            return File.Exists(path) || Directory.Exists(path);
        }

        /// <summary>
        /// Copies an asset, such as the seed database, to the destination path in the folder.
        /// </summary>
        public void Copy(string assetName, string destinationPath, string folder, string[] excludedFolders)
        {
            // Only the folder is made below the root; destinationPath is opened as given, and
            // File.Create overwrites any file already there.
            MakeDirectory(folder);
            using (var source = Application.Context.Assets.Open(assetName))
            using (var destination = File.Create(destinationPath))
            {
                source.CopyTo(destination);
            }
        }

        public void Delete(string path)
        {
            // A folder goes with everything inside it; a path that is neither a folder nor a file
            // does nothing.
            if (Directory.Exists(path))
                Directory.Delete(path, true);
            else if (File.Exists(path))
                File.Delete(path);
        }

        public void DeleteFolderContent(string folder)
        {
            var directory = new DirectoryInfo(ConstructPath("", folder));
            // A missing folder is ignored; otherwise the folder itself stays and only its files
            // and subfolders are removed.
            if (!directory.Exists)
                return;
            foreach (var file in directory.GetFiles())
                file.Delete();
            foreach (var subDirectory in directory.GetDirectories())
                subDirectory.Delete(true);
        }

        public void MakeDirectory(string folder)
        {
            Directory.CreateDirectory(ConstructPath("", folder));
        }

        public async Task SaveAsync(byte[] data, string path)
        {
            // Creating the parent folder first keeps File.Create from failing on a missing
            // directory.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var stream = File.Create(path))
            {
                await stream.WriteAsync(data, 0, data.Length);
            }
        }

        public async Task<string> SaveLocalAsync(byte[] data, string folder, string fileName)
        {
            string path = ConstructPath(fileName, folder);
            await SaveAsync(data, path);
            return path;
        }
    }
}
