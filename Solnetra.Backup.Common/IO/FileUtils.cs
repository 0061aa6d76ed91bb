/*
 * Wraps single-file operations over System.IO, building paths through PathUtils and taking
 * temporary locations from DirectoryUtils.
 */
using System.IO;

namespace Solnetra.Backup.Common.IO
{
    public class FileUtils
    {
        public static bool Exists(string path)
        {
            return File.Exists(path);
        }

        public static bool Delete(string filePath)
        {
            // Any exception from the delete is caught and reported as false, so callers get no
            // reason for the failure.
            try
            {
                File.Delete(filePath);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static string GetName(string filePath)
        {
            var fileInfo = new FileInfo(filePath);
            return fileInfo.Name;
        }

        public static string GetDirectoryName(string filePath)
        {
            var fileInfo = new FileInfo(filePath);
            return fileInfo.DirectoryName;
        }

        public static long GetSize(string path)
        {
            var fileInfo = new FileInfo(path);
            return fileInfo.Length;
        }

        public static string GenerateRandomFile(bool create = true)
        {
            // Each call creates its own new temporary folder, so the returned name cannot clash
            // with an earlier one.
            string filePath = PathUtils.Combine(DirectoryUtils.CreateNewTemporaryDirectory(), Path.GetRandomFileName());
            // Disposing at once closes the handle and leaves an empty file that other code can
            // open.
            if (create) File.Create(filePath).Dispose();
            return filePath;
        }

        public static void Copy(string from, string to)
        {
            File.Copy(from, to);
        }

        public static string GetExtension(string archivePath)
        {
            return Path.GetExtension(archivePath);
        }
    }
}
