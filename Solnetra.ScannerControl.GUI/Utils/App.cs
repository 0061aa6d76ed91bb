using System.IO;

namespace Solnetra.ScannerControl.GUI.Utils
{
  public static class App
  {
    /// <summary>
    /// The folder of the executable.
    /// </summary>
    public static string WorkingDirectory => Path.GetDirectoryName(typeof(App).Assembly.Location);
  }
}
