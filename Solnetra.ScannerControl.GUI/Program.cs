using System;
using System.Windows.Forms;
using Solnetra.ScannerControl.GUI.Forms;

namespace Solnetra.ScannerControl.GUI
{
  internal static class Program
  {
    [STAThread]
    private static void Main()
    {
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);
      // MainForm never shows, and Mono's message loop stops firing timers when it runs on a main
      // form that stays hidden, so the loop runs on its own and ends when MainForm closes.
      MainForm.Singleton.FormClosed += (sender, args) => Application.ExitThread();
      // Mono ignores Close on a disabled form, so the tray menu's Exit needs MainForm enabled.
      MainForm.Singleton.Enabled = true;
      Application.Run();
    }
  }
}
