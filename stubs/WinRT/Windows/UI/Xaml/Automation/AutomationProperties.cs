// Part of the stand-in for the Windows Runtime.
namespace Windows.UI.Xaml.Automation
{
	/// <summary>Attached properties that describe an element to assistive technology. Only its namespace is used: BringIntoViewMode, RenderingOperation and VirtualizedItem import it.</summary>
	public static class AutomationProperties
	{
	}
}
