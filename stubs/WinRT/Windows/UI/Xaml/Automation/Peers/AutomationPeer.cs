// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Automation.Peers
{
	/// <summary>Describes an element to assistive technology.</summary>
	public class AutomationPeer : DependencyObject
	{
		protected AutomationPeer()
		{
		}
	}
}
