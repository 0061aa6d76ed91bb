/*
 * Wraps directory operations and supplies the folders the other IO helpers use. TempDirectory
 * falls back to the system temp path until a value is set. CreateNewTemporaryDirectory makes a
 * fresh GUID-named folder beneath it, which FileUtils.GenerateRandomFile relies on.
 */
using System.IO;
using System.Linq;
using System.Reflection;

namespace Solnetra.Backup.Common.IO
{
    public static class DirectoryUtils
    {
        private static string _tempDirectory;
        public static string TempDirectory
        {
            // Setting null restores the system temp path.
            get { return _tempDirectory ?? Path.GetTempPath(); }
            set { _tempDirectory = value; }
        }

        public static string AssemblyDirectory
        {
            get
            {
                string codeBase = PathUtils.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
                return codeBase != null ? codeBase.Replace(@"file:\", "") : "";
            }
        }

        public static long CalculateSize(string path)
        {
            string[] files = Directory.GetFiles(path, "*.*");
            string[] subDirs = Directory.GetDirectories(path);

            // Sums the lengths of the files directly in this folder, then recurses into each
            // subfolder, so the result is the byte total of the whole tree.
            return files.Select(filePath => new FileInfo(filePath)).Select(info => info.Length).Sum()
                + subDirs.Sum(directoryPath => CalculateSize(directoryPath));
        }

        public static bool Exists(string path)
        {
            return Directory.Exists(path);
        }

        public static void Create(string path)
        {
            Directory.CreateDirectory(path);
        }

        public static string CreateNewTemporaryDirectory()
        {
            string tempDirPath = PathUtils.Combine(TempDirectory, System.Guid.NewGuid().ToString());
            Create(tempDirPath);
            return tempDirPath;
        }

        public static void Delete(string folderPath)
        {
            // The true flag removes all contents as well.
            Directory.Delete(folderPath, true);
        }

        public static void CopyContents(string fromFolder, string toFolder)
        {
            //Now Create all of the directories
            foreach (string dirPath in Directory.GetDirectories(fromFolder, "*", SearchOption.AllDirectories))
                Directory.CreateDirectory(dirPath.Replace(fromFolder, toFolder));

            //Copy all the files & Replaces any files with the same name
            foreach (string filePath in Directory.GetFiles(fromFolder, "*.*", SearchOption.AllDirectories))
                File.Copy(filePath, filePath.Replace(fromFolder, toFolder), true);
        }
    }
}
