// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Controls
{
	/// <summary>A panel for item hosts: children placed by a subclass.</summary>
	public class VirtualizingPanel : Panel
	{
		internal VirtualizingPanel()
		{
		}
	}
}
