/*
 * Outcome categories that a ScanResult reports through its Status property.
 */
namespace Solnetra.ScannerControl.Interface.Enums
{
	public enum ScanResultStatus
	{
		Success,
		Failure,
		Interrupted
	}
}
