using System;
using Solnetra.ScannerControl.GUI.Forms;
using Solnetra.ScannerControl.GUI.RestService;
using Solnetra.ScannerControl.GUI.RestService.ResponseModels;

namespace Solnetra.ScannerControl.GUI
{
  /// <summary>
  /// Joins the REST service to the scan window. Every call runs on MainForm's thread, so the
  /// fields are only touched there.
  /// </summary>
  internal static class ScanController
  {
    private static ScanForm _scanForm;
    private static ScanResultResponse _result;

    public static ScanStateResponse StartScan()
    {
      return OnUiThread(() =>
      {
        var wasOpen = _scanForm != null;
        _result = null;
        if (!wasOpen)
        {
          _scanForm = new ScanForm();
          _scanForm.FormClosed += (sender, args) => _scanForm = null;
          _scanForm.Show();
        }

        TryActivateForm();
        MainForm.Singleton.ShowTooltip();
        return new ScanStateResponse { Status = wasOpen ? ScanStatus.Running : ScanStatus.Started };
      });
    }

    public static ScanStateResponse GetStatus()
    {
      return OnUiThread(() => new ScanStateResponse
      {
        Status = _scanForm != null
          ? ScanStatus.Running
          : _result != null
            ? ScanStatus.ResultAvailable
            : ScanStatus.NotScanning
      });
    }

    public static ScanResultResponse CompleteScan(bool terminate)
    {
      return OnUiThread(() =>
      {
        var result = _result ?? new ScanResultResponse { State = ScanResultState.NoResultAvailable };
        if (terminate)
          _scanForm?.Close();
        return result;
      });
    }

    /// <summary>
    /// Brings the open scan window to the front.
    /// </summary>
    public static void TryActivateForm()
    {
      _scanForm?.Activate();
    }

    /// <summary>
    /// Called by the scan window with the result that CompleteScan hands out.
    /// </summary>
    internal static void SetResult(ScanResultResponse result)
    {
      _result = result;
    }

    private static T OnUiThread<T>(Func<T> action)
    {
      return (T)MainForm.Singleton.Invoke(action);
    }
  }
}
