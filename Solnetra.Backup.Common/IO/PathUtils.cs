/*
 * Passes path operations straight through to System.IO.Path, so callers in this project use one
 * class for them.
 */
using System.IO;

namespace Solnetra.Backup.Common.IO
{
    public class PathUtils
    {
        public static string Combine(params string[] paths)
        {
            return Path.Combine(paths);
        }

        public static string GetFileName(string path)
        {
            return Path.GetFileName(path);
        }

        public static string GetDirectoryName(string path)
        {
            return Path.GetDirectoryName(path);
        }
    }
}
