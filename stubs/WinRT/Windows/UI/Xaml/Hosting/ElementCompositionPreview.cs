// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Hosting
{
	/// <summary>Hands out the composition layer behind an element (none in this host).</summary>
	public static class ElementCompositionPreview
	{
	}
}
