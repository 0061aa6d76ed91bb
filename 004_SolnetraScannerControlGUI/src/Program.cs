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
      Application.Run(MainForm.Singleton);
    }
  }
}
