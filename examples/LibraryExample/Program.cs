/*
 * Shows the backup and logging helpers at work on a temporary copy of the folder named in args[0].
 * It prints the copy's size and each file's size and SHA-256 hash. It round-trips a string through
 * base64 and a date through the communication format, and copies properties between two objects.
 * Finally it logs through a console log4net logger.
 */
using System;
using System.IO;
using log4net.Appender;
using log4net.Layout;
using Solnetra.Backup.Common;
using Solnetra.Backup.Common.IO;
using Solnetra.Backup.Common.Utils;
using Solnetra.Logging;
using Solnetra.Logging.JsonFormatters;
using Solnetra.Logging.log4net;

namespace LibraryExample
{
    /// <summary>
    /// Copies the folder given on the command line and shows the libraries at work on the copy.
    /// </summary>
    internal static class Program
    {
        private class Person
        {
            public string Name { get; set; }
            public int Age { get; set; }
        }

        private static void Main(string[] args)
        {
            var copy = DirectoryUtils.CreateNewTemporaryDirectory();
            // Throws when no argument is given. A trailing separator is trimmed before copying.
            DirectoryUtils.CopyContents(Path.GetFullPath(args[0]).TrimEnd(Path.DirectorySeparatorChar), copy);
            Console.WriteLine($"Copy: {copy}, {DirectoryUtils.CalculateSize(copy)} bytes");
            foreach (var file in Directory.GetFiles(copy, "*", SearchOption.AllDirectories))
                Console.WriteLine($"  {PathUtils.GetFileName(file)} ({FileUtils.GetSize(file)} bytes): {EncodeManager.ComputeFileSha256Hash(file)}");

            var encoded = "Резервно копие".Base64Encode();
            Console.WriteLine($"Base64: {encoded} -> {encoded.Base64Decode()}");

            var now = DateTime.Now;
            // Only the out value is used; the method's return value is ignored.
            DateTimeUtils.FromCommunicationString(now.GetCommunicationString(), out var parsed);
            Console.WriteLine($"Dates: {now.GetCommunicationString()} (parsed back: {parsed:O}), file name form {now.ToFileSystemString()}");

            var mapped = ClassMapper.MapProperties(new Person { Name = "Ana", Age = 30 }, new Person());
            Console.WriteLine($"Mapped: {mapped.Name}, {mapped.Age}");

            var logger = LoggerEx.GetBuilder()
                .UseLog4Net(options => options
                    .ConfigureByHand(() => new ConsoleAppender { Layout = new PatternLayout("%-5level %message%newline") })
                    .OverrideBehaviour(behaviour => behaviour.StripSingleAggregateExceptions().FormatExceptionsAsJson()))
                .Build();
            logger.Info("Copied " + args[0]);
            // The AggregateException wraps exactly one inner exception, the case that the
            // StripSingleAggregateExceptions option set on the builder above addresses.
            logger.Error("A failure inside a task", new AggregateException(new IOException("Disk full")));
        }
    }
}
