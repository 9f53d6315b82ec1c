// Part of the stand-in for the Windows Runtime.
namespace Windows.UI.Xaml.Automation.Peers
{
	/// <summary>Describes an element to assistive technology. Only its namespace is used: LoadingIndicatorTextBox imports it.</summary>
	public class AutomationPeer
	{
	}
}
