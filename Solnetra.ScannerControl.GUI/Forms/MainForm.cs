/*
 * A hidden, tray-only form, built once on first use of Singleton, that starts the
 * ScannerControlHost service. The constructor forces a window handle although the form is never
 * shown, adds an Exit menu item that closes the form, and makes a click on the balloon tip call
 * ScanController.TryActivateForm. ShowTooltip shows a two-second info balloon, and Dispose
 * disposes the host along with the tray icon.
 */
using System;
using System.Windows.Forms;
using Solnetra.ScannerControl.GUI.RestService;

namespace Solnetra.ScannerControl.GUI.Forms
{
  internal partial class MainForm : Form
  {
    #region Static components

    private static MainForm _singleton;
    public static MainForm Singleton => _singleton ?? (_singleton = new MainForm());

    private static ScannerControlHost serviceHost;

    #endregion

    private MainForm()
    {
      InitializeComponent();
      CreateHandle();

      serviceHost = new ScannerControlHost();
      serviceHost.Start();

      var contextMenu = new ContextMenu();
      contextMenu.MenuItems.Add("Exit", (object sender, EventArgs args) => { Close(); });
      TrayIcon.ContextMenu = contextMenu;

      TrayIcon.BalloonTipClicked += (object sender, EventArgs args) =>
      {
        ScanController.TryActivateForm();
      };
    }

    public void ShowTooltip()
    {
      TrayIcon.ShowBalloonTip(2000, "Сканиране...", "Моля използвайте прозореца на програмата, за да сканирате нужните документи.",
        ToolTipIcon.Info);
    }

    protected override void SetVisibleCore(bool value)
    {
      // Always passes false, so the form stays invisible whatever visibility is requested.
      base.SetVisibleCore(false);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        components?.Dispose();
        // Mono's NotifyIcon does not join the container it is given, so it is disposed here too.
        TrayIcon.Dispose();
        serviceHost?.Dispose();
      }

      base.Dispose(disposing);
    }
  }
}
