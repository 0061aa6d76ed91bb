using System;
using System.Diagnostics;
using System.IO;

namespace Backend.Tests
{
    static class TestFolders
    {
        public static string NewTemp()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(path);
            return path;
        }

        public static void PutStubsOnPath()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "Backend.sln")))
                dir = dir.Parent;
            var stubs = Path.Combine(dir.FullName, "stubs");
            var path = Environment.GetEnvironmentVariable("PATH");
            if (!path.StartsWith(stubs))
                Environment.SetEnvironmentVariable("PATH", stubs + Path.PathSeparator + path);
        }

        public static void MakeExecutable(string file)
        {
            Process.Start("chmod", "+x \"" + file + "\"").WaitForExit();
        }
    }
}
