// Part of the stand-in for the Windows Runtime.
using System;
using Windows.UI.Text;

namespace Windows.UI.Xaml.Documents
{
	public sealed class Bold : Span
	{
		public Bold()
		{
			FontWeight = new FontWeight { Weight = 700 };
		}
	}
}
