/*
 * Declares a WCF REST contract with three JSON GET operations, to start a scan, poll its status
 * and complete it, and the ScanStatus values used to describe a scan's progress.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using Solnetra.ScannerControl.GUI.RestService.ResponseModels;

namespace Solnetra.ScannerControl.GUI.RestService
{
  public enum ScanStatus
  {
    Started,
    Running,
    ResultAvailable,
    NotScanning
  }


  [ServiceContract]
  public interface IScannerControlService
  {
    [OperationContract]
    [WebGet(ResponseFormat = WebMessageFormat.Json)]
    ScanStateResponse StartScan();

    [OperationContract]
    [WebGet(ResponseFormat = WebMessageFormat.Json)]
    ScanStateResponse GetStatus();

    /// <summary>
    /// Without a UriTemplate, WebGet binds terminate from the query string.
    /// </summary>
    [OperationContract]
    [WebGet(ResponseFormat = WebMessageFormat.Json)]
    ScanResultResponse CompleteScan(bool terminate);
  }
}
