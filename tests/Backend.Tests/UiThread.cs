/*
 * Runs the real program once, on a background STA thread started on first use, and lets test code
 * run delegates there through MainForm.Invoke. The UI collection shares this one program across
 * its test classes, and disposing the fixture quits the program through the tray menu's Exit item.
 * WaitFor polls a condition on the UI thread, and Scan presses Scan and waits for the button to
 * come back.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Solnetra.ScannerControl.GUI.Forms;
using Xunit;

namespace Backend.Tests
{
    [CollectionDefinition("UI")]
    public class UiCollection : ICollectionFixture<UiThread>
    {
    }

    /// <summary>
    /// Starts the program through its entry point on one STA thread shared by the tests of the UI
    /// collection, and ends it after them.
    /// </summary>
    public class UiThread : IDisposable
    {
        private static Thread _thread;

        /// <summary>
        /// Returns once the new thread has read the singleton, before the entry point's message
        /// loop runs.
        /// </summary>
        private static readonly Lazy<MainForm> Form = new Lazy<MainForm>(() =>
        {
            MainForm form = null;
            var ready = new ManualResetEventSlim();
            var thread = _thread = new Thread(() =>
            {
                form = MainForm.Singleton;
                ready.Set();
                form.GetType().Assembly.EntryPoint.Invoke(null, null);
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.Wait();
            return form;
        });

        public void Dispose()
        {
            // If no test used the UI thread, there is no program to end.
            if (!Form.IsValueCreated)
                return;
            var trayIcon = (NotifyIcon)typeof(MainForm)
                .GetField("TrayIcon", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form.Value);
            Run(() => trayIcon.ContextMenu.MenuItems.Cast<MenuItem>().Single(i => i.Text == "Exit").PerformClick());
            Assert.True(_thread.Join(TimeSpan.FromSeconds(5)), "the tray menu's Exit did not end the program");
        }

        public static T Run<T>(Func<T> action) => (T)Form.Value.Invoke(action);

        public static void Run(Action action) => Form.Value.Invoke(action);

        /// <summary>
        /// Checks the condition on the UI thread every 20 ms and fails after 20 seconds.
        /// </summary>
        public static void WaitFor(Func<bool> condition)
        {
            var until = DateTime.Now.AddSeconds(20);
            while (!Run(condition))
            {
                Assert.True(DateTime.Now < until, "timed out");
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// On the UI thread: handles messages and timers for the given time.
        /// </summary>
        public static void Pump(int milliseconds)
        {
            var until = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < until)
            {
                // DoEvents handles pending messages on the calling thread, so Pump only works when
                // called inside Run.
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        internal static ScanForm OpenScanForm(string scannerName)
        {
            return Run(() =>
            {
                var form = new ScanForm();
                form.Show();
                // Single throws unless exactly one listed scanner has the given name.
                form.ScannerList.SelectedItem = form.ScannerList.Items.Cast<Solnetra.ScannerControl.GUI.Models.ScannerListItem>()
                    .Single(s => s.Name == scannerName);
                return form;
            });
        }

        internal static void Scan(ScanForm form)
        {
            Run(() => form.ScanButton.PerformClick());
            // The Scan button is enabled again once scanning stops, so that is taken as the end of
            // the scan.
            WaitFor(() => form.ScanButton.Enabled);
        }
    }
}
