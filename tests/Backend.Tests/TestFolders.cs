/*
 * Prepares the folders and process settings the tests share: unique temporary folders, a scanner
 * root named by the SCANNER_STANDIN_DIR environment variable with one subfolder per scanner, the
 * solution's stubs folder at the front of PATH, and the execute bit for scripts.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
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

        /// <summary>
        /// Points SCANNER_STANDIN_DIR at a new folder and adds one scanner to it whose feeder holds
        /// PNG pages of the given sizes, each filled with its own colour.
        /// </summary>
        public static string NewScanner(string name, string manufacturer, params Size[] pages)
        {
            var root = Environment.GetEnvironmentVariable("SCANNER_STANDIN_DIR");
            // An unset variable, or one pointing outside the temp folder, is replaced, so scanner
            // folders are only written below the temp folder.
            if (root == null || !root.StartsWith(Path.GetTempPath()))
                Environment.SetEnvironmentVariable("SCANNER_STANDIN_DIR", root = NewTemp());
            var folder = Path.Combine(root, name);
            Directory.CreateDirectory(folder);
            // Only the first line is reported as the manufacturer, as the scanner tests expect.
            File.WriteAllText(Path.Combine(folder, "manufacturer.txt"), manufacturer + "\nsecond line");
            for (var i = 0; i < pages.Length; i++)
                using (var page = new Bitmap(pages[i].Width, pages[i].Height))
                using (var g = Graphics.FromImage(page))
                {
                    // Each index gets its own colour, for example page 2 is (80, 175, 128);
                    // FromArgb accepts at most 255, so no more than seven pages fit.
                    g.Clear(Color.FromArgb(40 * i, 255 - 40 * i, 128));
                    page.Save(Path.Combine(folder, $"page{i}.png"), ImageFormat.Png);
                }
            return folder;
        }

        public static void NewScannerRoot()
        {
            Environment.SetEnvironmentVariable("SCANNER_STANDIN_DIR", NewTemp());
        }

        public static void PutStubsOnPath()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the test binaries to the folder that holds Backend.sln.
            while (!File.Exists(Path.Combine(dir.FullName, "Backend.sln")))
                dir = dir.Parent;
            var stubs = Path.Combine(dir.FullName, "stubs");
            var path = Environment.GetEnvironmentVariable("PATH");
            // The check stops repeated calls from adding the folder again.
            if (!path.StartsWith(stubs))
                Environment.SetEnvironmentVariable("PATH", stubs + Path.PathSeparator + path);
        }

        public static void MakeExecutable(string file)
        {
            Process.Start("chmod", "+x \"" + file + "\"").WaitForExit();
        }
    }
}
