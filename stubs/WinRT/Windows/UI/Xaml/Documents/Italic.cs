// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Documents
{
	public sealed class Italic : Span
	{
		public Italic()
		{
		}
	}
}
