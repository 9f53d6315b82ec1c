// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Controls
{
	public sealed class ControlTemplate : FrameworkTemplate
	{
		public ControlTemplate()
		{
		}

		internal UIElement CreateContent(Control templatedParent) => BuildContent() as UIElement;
	}
}
