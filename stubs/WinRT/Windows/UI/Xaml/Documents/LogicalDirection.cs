// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Documents
{
	public enum LogicalDirection
	{
		Backward = 0,
		Forward = 1,
	}
}
