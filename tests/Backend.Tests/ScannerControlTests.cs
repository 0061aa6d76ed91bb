/*
 * Runs the scanner control program end to end on the shared UI thread: the local REST service
 * starts, polls and ends a scan while showing and hiding the scan form, a scan fills the gallery
 * in feeder order, and an empty feeder leaves an error result whose JSON carries the scanning code
 * and message.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Solnetra.ScannerControl.GUI;
using Solnetra.ScannerControl.GUI.Forms;
using Solnetra.ScannerControl.GUI.RestService;
using Solnetra.ScannerControl.GUI.RestService.ResponseModels;
using Xunit;

namespace Backend.Tests
{
    [Collection("UI")]
    public class ScannerControlTests
    {
        /// <summary>
        /// Each test starts from a new, empty scanner root and adds its own scanners.
        /// </summary>
        public ScannerControlTests()
        {
            TestFolders.NewScannerRoot();
        }

        [Fact]
        public void RestService_StartsPollsAndTerminatesScan()
        {
            // Starts the program through UiThread before the first request is sent to its service.
            UiThread.Run(() => { });
            using (var web = new WebClient())
            {
                JObject Get(string call) => JObject.Parse(web.DownloadString("http://localhost:18734/" + call));

                Assert.Equal((int)ScanStatus.Started, (int)Get("StartScan")["Status"]);
                Assert.True(UiThread.Run(() => Application.OpenForms.OfType<ScanForm>().Any(f => f.Visible)));
                Assert.Equal((int)ScanStatus.Running, (int)Get("GetStatus")["Status"]);
                // Completing with terminate=true returns no result and ends the scan, so the
                // status goes back to not scanning and the form is hidden.
                Assert.Equal((int)ScanResultState.NoResultAvailable, (int)Get("CompleteScan?terminate=true")["State"]);
                Assert.Equal((int)ScanStatus.NotScanning, (int)Get("GetStatus")["Status"]);
                Assert.False(UiThread.Run(() => Application.OpenForms.OfType<ScanForm>().Any(f => f.Visible)));
            }
        }

        [Fact]
        public void ScanForm_PutsPagesInGalleryInFeederOrder()
        {
            var sizes = new[] { new Size(100, 150), new Size(160, 120), new Size(120, 200) };
            TestFolders.NewScanner("Office", "Maker", sizes);
            var form = UiThread.OpenScanForm("Office");

            UiThread.Scan(form);

            Assert.Equal(3, UiThread.Run(() => form.Gallery.ImagesCount));
            // Maps each gallery key, in gallery order, back to its page's size, which must match
            // the order the pages were fed in.
            Assert.Equal(sizes, UiThread.Run(() => form.Gallery.GetOrderedImageKeys().Select(k => form.Pages[k].Size).ToArray()));
            UiThread.Run(form.Close);
        }

        [Fact]
        public void ScanForm_EmptyFeederLeavesErrorResult()
        {
            TestFolders.NewScanner("Empty", "Maker");
            var form = UiThread.OpenScanForm("Empty");

            // Posted, since a scan that ends at once shows its message box inside the click.
            UiThread.Run(() => form.BeginInvoke((Action)form.ScanButton.PerformClick));
            // The result is read while the message box is still open; closing the box afterwards
            // lets the form enable the Scan button again.
            UiThread.WaitFor(() => Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "MessageBoxForm"));
            var result = ScanController.CompleteScan(false);
            UiThread.Run(() => Application.OpenForms.Cast<Form>().First(f => f.GetType().Name == "MessageBoxForm").Close());
            UiThread.WaitFor(() => form.ScanButton.Enabled);

            Assert.Equal(ScanResultState.ResultIsError, result.State);
            var error = JObject.Parse(result.Error);
            Assert.Equal(29, (int)error["ScanningCode"]);
            Assert.Equal("Intended for use with the DAT_IMAGE*XFER operations.", (string)error["ScanningMessage"]);
            UiThread.Run(form.Close);
        }
    }
}
