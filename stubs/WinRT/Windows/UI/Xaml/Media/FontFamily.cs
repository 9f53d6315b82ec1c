// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Media
{
	public class FontFamily
	{
		private FontFamily()
		{
		}

		public string Source { get; }
	}
}
