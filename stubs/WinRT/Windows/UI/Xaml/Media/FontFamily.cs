// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Media
{
	public class FontFamily
	{
		public FontFamily(string familyName)
		{
			Source = familyName;
		}

		public string Source { get; }
	}
}
