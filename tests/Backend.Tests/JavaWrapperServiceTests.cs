/*
 * Runs JavaWrapperService.Execute on a StartClient.bat written into a temporary folder that is
 * made the current directory, and checks three things in turn: the script runs with that folder as
 * its working directory, a non-zero exit code gives exactly one Fatal log event naming the code,
 * and a call made while a run is still active starts no second run. Log events are caught by a
 * MemoryAppender configured on the repository of LoggingHelper's assembly.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using log4net;
using log4net.Appender;
using log4net.Core;
using Solnetra.Backup.Client.JavaWrapper.Service;
using Solnetra.Backup.Common;
using Xunit;

namespace Backend.Tests
{
    public class JavaWrapperServiceTests
    {
        [Fact]
        public void Execute_RunsScriptInWorkingDirectoryAndLogsFailureAsFatal()
        {
            TestFolders.PutStubsOnPath();
            LoggingHelper.Debug("start");
            var memory = new MemoryAppender();
            log4net.Config.BasicConfigurator.Configure(LogManager.GetRepository(typeof(LoggingHelper).Assembly), memory);
            var folder = TestFolders.NewTemp();
            var previous = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(folder);
            try
            {
                var script = Path.Combine(folder, "StartClient.bat");
                // The script is a shebang shell script under the .bat name; MakeExecutable sets
                // its execute bit so it can be started directly.
                File.WriteAllText(script, "#!/bin/sh\npwd > out.txt\n");
                TestFolders.MakeExecutable(script);
                JavaWrapperService.Execute(null);
                Assert.Equal(folder, File.ReadAllText(Path.Combine(folder, "out.txt")).Trim());
                Assert.DoesNotContain(memory.GetEvents(), e => e.Level == Level.Fatal);

                File.WriteAllText(script, "#!/bin/sh\nexit 3\n");
                JavaWrapperService.Execute(null);
                var fatal = memory.GetEvents().Single(e => e.Level == Level.Fatal);
                Assert.Contains("Exit code: 3", fatal.RenderedMessage);

                File.WriteAllText(script, "#!/bin/sh\necho run >> runs.txt\nsleep 1\n");
                // The first run appends one line and then sleeps for a second, and the loop waits
                // for that line, so the second Execute call surely overlaps the first.
                var first = new Thread(() => JavaWrapperService.Execute(null));
                first.Start();
                while (!File.Exists(Path.Combine(folder, "runs.txt")))
                    Thread.Sleep(10);
                JavaWrapperService.Execute(null);
                first.Join();
                Assert.Single(File.ReadAllLines(Path.Combine(folder, "runs.txt")));
            }
            finally
            {
                Directory.SetCurrentDirectory(previous);
            }
        }
    }
}
