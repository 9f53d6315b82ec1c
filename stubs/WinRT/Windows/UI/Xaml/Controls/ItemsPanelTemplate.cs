// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Controls
{
	public sealed class ItemsPanelTemplate : FrameworkTemplate
	{
		public ItemsPanelTemplate()
		{
		}
	}
}
