/*
 * Lists what a completed scan can yield: nothing, an error, or a file.
 */
namespace Solnetra.ScannerControl.GUI.RestService.ResponseModels
{
  public enum ScanResultState
  {
    NoResultAvailable,
    ResultIsError,
    ResultIsFile
  }
}
