// Part of the stand-in for the Windows Runtime.
namespace Windows.Devices.Geolocation
{
	/// <summary>The state of the location service. Only its namespace is used: BringIntoViewMode imports it.</summary>
	public enum PositionStatus
	{
	}
}
