/*
 * Tests TwainManager against scanner folders in a fresh root: listing scanners with their names
 * and manufacturers, scanning pages as JPEG streams in feeder order, failing with a scanner error
 * on an empty feeder, stopping at an unreadable page while keeping the pages before it, and
 * throwing for an unknown scanner name.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using Solnetra.ScannerControl.Interface.Enums;
using Solnetra.ScannerControl.Twain;
using Solnetra.ScannerControl.Twain.Exceptions;
using Xunit;

namespace Backend.Tests
{
    public class TwainManagerTests
    {
        public TwainManagerTests()
        {
            TestFolders.NewScannerRoot();
        }

        [Fact]
        public void Scan_ListsScannersAndReturnsJpegPagesInOrder()
        {
            TestFolders.NewScanner("Alpha", "Maker A", new Size(30, 40));
            TestFolders.NewScanner("Beta", "Maker B", new Size(50, 20), new Size(10, 60));
            var manager = new TwainManager();

            var scanners = manager.GetScanners().ToList();
            // The listed scanners carry the names and first-line manufacturers that NewScanner
            // wrote.
            Assert.Equal(new[] { "Alpha", "Beta" }, scanners.Select(s => s.Name));
            Assert.Equal(new[] { "Maker A", "Maker B" }, scanners.Select(s => s.Manufacturer));

            var result = manager.GetScanner("Beta").Scan(noUI: true, quality: 80);
            Assert.Equal(ScanResultStatus.Success, result.Status);
            var pages = result.Data.ToList();
            Assert.Equal(2, pages.Count);
            Assert.Equal(new[] { new Size(50, 20), new Size(10, 60) }, pages.Select(p =>
            {
                // Each page must begin with the JPEG start-of-image bytes FF D8; the stream is
                // rewound after reading them so Image.FromStream sees the whole file.
                var header = new byte[2];
                p.Read(header, 0, 2);
                Assert.Equal(new byte[] { 0xFF, 0xD8 }, header);
                p.Position = 0;
                using (var image = Image.FromStream(p))
                    return image.Size;
            }));
            pages.ForEach(p => p.Dispose());
        }

        [Fact]
        public void ScanAsync_EmptyFeederFailsWithNoMedia()
        {
            TestFolders.NewScanner("Empty", "Maker");

            // ScanAsync reports the failure in its result instead of throwing.
            var result = new TwainManager().ScanAsync("Empty").Result;

            Assert.Equal(ScanResultStatus.Failure, result.Status);
            var error = Assert.IsType<ScannerManagerException>(result.Error);
            Assert.Equal(29, error.ScanningCode);
            Assert.Equal("Intended for use with the DAT_IMAGE*XFER operations.", error.ScanningMessage);
        }

        [Fact]
        public void Scan_PageThatIsNoImageInterruptsAndKeepsEarlierPages()
        {
            var folder = TestFolders.NewScanner("Jam", "Maker", new Size(20, 20));
            // The second page file holds text instead of an image, so the scan returns Interrupted
            // with only the first page.
            File.WriteAllText(Path.Combine(folder, "page1.png"), "not an image");

            var result = new TwainManager().Scan("Jam");

            Assert.Equal(ScanResultStatus.Interrupted, result.Status);
            Assert.Single(result.Data);
            Assert.Equal(1, ((ScannerManagerException)result.Error).ScanningCode);
        }

        [Fact]
        public void Scan_UnknownScannerThrows()
        {
            // An unknown name throws instead of returning a failed result.
            var e = Assert.Throws<ScannerManagerException>(() => new TwainManager().Scan("Nobody"));
            Assert.Equal("Cannot find selected scanner source.", e.Message);
        }
    }
}
