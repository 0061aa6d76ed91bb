/*
 * Drives ScanForm on the shared UI thread against two scanners that each feed three pages of known
 * sizes, then ends the scan through ScanController.CompleteScan and inspects the Base64 file it
 * returns. The tests cover the Enter preview, drag reordering, rotating and deleting before PDF
 * export, multi-page TIFF, a single stacked JPEG, and saving and reloading user settings. Private
 * gallery state and protected Control methods are reached through reflection, and mouse handlers
 * are called directly with built event arguments.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BitMiracle.LibTiff.Classic;
using Newtonsoft.Json.Linq;
using PdfSharp.Pdf.IO;
using Solnetra.ScannerControl.GUI;
using Solnetra.ScannerControl.GUI.Controls.DraggableGalleryPanel;
using Solnetra.ScannerControl.GUI.Forms;
using Solnetra.ScannerControl.GUI.Models;
using Solnetra.ScannerControl.GUI.RestService.ResponseModels;
using Solnetra.ScannerControl.GUI.Utils;
using Xunit;

namespace Backend.Tests
{
    [Collection("UI")]
    public class ScanFormExportTests
    {
        /// <summary>
        /// No two sizes share a width or a height, so each page can be told apart by its size, and
        /// a rotation shows as swapped sides.
        /// </summary>
        private static readonly Size[] Sizes = { new Size(100, 150), new Size(160, 120), new Size(120, 200) };

        public ScanFormExportTests()
        {
            // The constructor runs before every test, so each test gets a fresh scanner root
            // holding both scanners.
            TestFolders.NewScannerRoot();
            TestFolders.NewScanner("Office", "Maker A", Sizes);
            TestFolders.NewScanner("Second", "Maker B", Sizes);
        }

        /// <summary>
        /// Chooses the format and presses Done on the UI thread, then collects the result on the
        /// calling thread; the result must be a file whose name ends in the lower-cased format
        /// name, and its content is decoded from Base64.
        /// </summary>
        private static byte[] Finish(ScanForm form, ExportFormat format)
        {
            UiThread.Run(() =>
            {
                form.ExportFormatList.SelectedItem = format;
                form.DoneButton.PerformClick();
            });
            var result = ScanController.CompleteScan(false);
            Assert.Equal(ScanResultState.ResultIsFile, result.State);
            Assert.EndsWith("." + format.ToString().ToLowerInvariant(), result.FileName);
            return Convert.FromBase64String(result.Content);
        }

        /// <summary>
        /// Calls a gallery mouse handler as if the image's picture box had raised it, with one left
        /// click at the given point in that box's coordinates.
        /// </summary>
        private static void Click(Action<GalleryPanelImage, object, MouseEventArgs> handler, GalleryPanelImage image, Point location)
        {
            handler(image, image.PictureBox, new MouseEventArgs(MouseButtons.Left, 1, location.X, location.Y, 0));
        }

        /// <summary>
        /// Reads the private _imageCollection field; the list it returns follows the gallery's
        /// reordering, as the drag test shows.
        /// </summary>
        private static System.Collections.Generic.List<GalleryPanelImage> Images(DraggableGalleryPanel gallery)
        {
            return ((GalleryPanelImageCollection)typeof(DraggableGalleryPanel)
                .GetField("_imageCollection", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(gallery)).GalleryImages;
        }

        /// <summary>
        /// Calls a protected Control method such as OnKeyDown by name, which raises the matching
        /// event without real input.
        /// </summary>
        private static void Raise(Control control, string handler, EventArgs e)
        {
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { e });
        }

        private static void KeyDown(Form form, Keys keys) => Raise(form, "OnKeyDown", new KeyEventArgs(keys));

        [Fact]
        public void Enter_ShowsTheOneSelectedPageAtFullSize()
        {
            var form = UiThread.OpenScanForm("Office");
            UiThread.Scan(form);

            UiThread.Run(() =>
            {
                var gallery = form.Gallery;
                var images = Images(gallery);
                // Clicking the second page selects only that page, and Enter then opens exactly
                // one owned preview that shows it at its scanned size.
                Click(gallery.Picture_MouseDown, images[1], new Point(5, 5));
                Click(gallery.Picture_MouseUp, images[1], new Point(5, 5));
                KeyDown(form, Keys.Enter);
                var preview = Assert.Single(form.OwnedForms);
                Assert.Equal(Sizes[1], preview.Controls.OfType<PictureBox>().Single().Image.Size);
                preview.Close();

                // With Control held, clicking the third page adds it to the selection; with two
                // pages selected, Enter opens no preview.
                KeyDown(form, Keys.ControlKey | Keys.Control);
                Click(gallery.Picture_MouseDown, images[2], new Point(5, 5));
                Click(gallery.Picture_MouseUp, images[2], new Point(5, 5));
                KeyDown(form, Keys.Enter);
                Assert.Equal(2, gallery.SelectedImagesNum);
                Assert.Empty(form.OwnedForms);
                form.Close();
            });
        }

        [Fact]
        public void Done_ExportsArrangedPagesAsPdf()
        {
            var form = UiThread.OpenScanForm("Office");
            UiThread.Scan(form);

            UiThread.Run(() =>
            {
                var gallery = form.Gallery;
                var images = Images(gallery);
                var third = images[2];
                var painted = new System.Collections.Generic.List<GalleryPanelImage>();
                foreach (var image in images)
                    image.PictureBox.Paint += (sender, e) => painted.Add(image);
                // Entering the first page repaints only that page.
                Raise(images[0].PictureBox, "OnMouseEnter", EventArgs.Empty);
                Assert.Equal(new[] { images[0] }, painted);

                Click(gallery.Picture_MouseDown, third, new Point(5, 5));
                UiThread.Pump(400);
                // Converts a point inside the first page into the pressed picture box's
                // coordinates, since the handlers take positions relative to that box.
                var overFirst = third.PictureBox.PointToClient(images[0].PictureBox.PointToScreen(new Point(10, 10)));
                Click(gallery.Picture_MouseMove, third, overFirst);
                UiThread.Pump(50);
                // Moving the third page over the first shifts the first two pages, and a second
                // identical move after the pump must repaint both of them.
                var shifted = images.Take(2).ToList();
                painted.Clear();
                Click(gallery.Picture_MouseMove, third, overFirst);
                Assert.Equal(shifted, painted.Intersect(shifted));
                Click(gallery.Picture_MouseUp, third, overFirst);
                // Releasing there moves the third page to the front, giving the order third,
                // first, second.
                Assert.Same(third, images[0]);

                // Rotates the page just moved, which is still selected, then selects the page now
                // second and deletes it, leaving two pages.
                form.RotateRightButton.PerformClick();
                Click(gallery.Picture_MouseDown, images[1], new Point(5, 5));
                Click(gallery.Picture_MouseUp, images[1], new Point(5, 5));
                form.DeleteButton.PerformClick();
            });

            using (var pdf = PdfReader.Open(new MemoryStream(Finish(form, ExportFormat.PDF)), PdfDocumentOpenMode.Import))
            {
                Assert.Equal(2, pdf.PageCount);
                // The rotated 120x200 page becomes 200 wide by 120 high and the other keeps
                // 160x120; ratios are compared to two decimals, since PDF sizes are in points
                // rather than pixels.
                Assert.Equal(200.0 / 120, pdf.Pages[0].Width.Point / pdf.Pages[0].Height.Point, 2);
                Assert.Equal(160.0 / 120, pdf.Pages[1].Width.Point / pdf.Pages[1].Height.Point, 2);
            }
            Assert.False(UiThread.Run(() => form.Visible));
        }

        [Fact]
        public void Done_ExportsTiffAndJpegAndRemembersSettings()
        {
            var form = UiThread.OpenScanForm("Office");
            UiThread.Scan(form);
            var tiffPath = Path.GetTempFileName();
            File.WriteAllBytes(tiffPath, Finish(form, ExportFormat.TIFF));
            using (var tiff = Tiff.Open(tiffPath, "r"))
            {
                // The TIFF holds one directory per page in scan order, and ReadDirectory moves on
                // to the next one after each check.
                Assert.Equal(3, tiff.NumberOfDirectories());
                foreach (var size in Sizes)
                {
                    Assert.Equal(size.Width, tiff.GetField(TiffTag.IMAGEWIDTH)[0].ToInt());
                    Assert.Equal(size.Height, tiff.GetField(TiffTag.IMAGELENGTH)[0].ToInt());
                    tiff.ReadDirectory();
                }
            }

            form = UiThread.OpenScanForm("Second");
            UiThread.Run(() =>
            {
                form.QualityInput.Value = 55;
                form.NoUiCheckBox.Checked = true;
            });
            UiThread.Scan(form);
            using (var jpeg = Image.FromStream(new MemoryStream(Finish(form, ExportFormat.JPEG))))
            {
                // The JPEG export stacks the pages into one image as wide as the widest page and
                // as high as all heights together, here 160 by 150+120+200 = 470.
                Assert.Equal(Sizes.Max(s => s.Width), jpeg.Width);
                Assert.Equal(Sizes.Sum(s => s.Height), jpeg.Height);
            }

            var saved = JObject.Parse(File.ReadAllText(Path.Combine(App.WorkingDirectory, "userSettings.json")));
            Assert.Equal("Second", (string)saved["SelectedScannerName"]);
            Assert.Equal((int)ExportFormat.JPEG, (int)saved["SelectedExportFormat"]);
            Assert.Equal(55, (int)saved["SelectedExportQuality"]);
            Assert.True((bool)saved["ScanUiDisabled"]);
            // A new ScanForm must restore the scanner, format, quality and no-UI choice from the
            // saved file.
            form = UiThread.Run(() => new ScanForm());
            Assert.Equal("Second", UiThread.Run(() => ((ScannerListItem)form.ScannerList.SelectedItem).Name));
            Assert.Equal(ExportFormat.JPEG, UiThread.Run(() => form.ExportFormatList.SelectedItem));
            Assert.Equal(55, UiThread.Run(() => form.QualityInput.Value));
            Assert.True(UiThread.Run(() => form.NoUiCheckBox.Checked));
            UiThread.Run(form.Dispose);
        }
    }
}
