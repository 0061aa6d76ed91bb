using System;
using System.Configuration;
using System.ServiceModel.Web;

namespace Solnetra.ScannerControl.GUI.RestService
{
  /// <summary>
  /// Hosts the REST service at the address in the appSetting ServiceUrl.
  /// </summary>
  internal class ScannerControlHost : IDisposable
  {
    private WebServiceHost _host;

    private static string ServiceUrl => ConfigurationManager.AppSettings["ServiceUrl"]
      ?? "http://localhost:8734/";

    public void Start()
    {
      _host = new WebServiceHost(typeof(ScannerControlService), new Uri(ServiceUrl));
      _host.Open();
    }

    public void Dispose()
    {
      _host?.Close();
      _host = null;
    }
  }
}
