// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Core
{
	public sealed class CoreWindowEventArgs
	{
		internal CoreWindowEventArgs()
		{
		}

		public bool Handled { get; set; }
	}
}
