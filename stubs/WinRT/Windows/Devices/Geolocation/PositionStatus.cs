// Part of the stand-in for the Windows Runtime.
namespace Windows.Devices.Geolocation
{
	/// <summary>The state of the location service; this machine has none. (The namespace is imported by BringIntoViewMode.)</summary>
	public enum PositionStatus
	{
		Ready = 0,
		Initializing = 1,
		NoData = 2,
		Disabled = 3,
		NotInitialized = 4,
		NotAvailable = 5,
	}
}
