// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Documents
{
	public sealed class LineBreak : Inline
	{
		public LineBreak()
		{
		}

		internal override string OwnText => "\n";
	}
}
