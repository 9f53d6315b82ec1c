// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.Storage.Streams
{
	[Flags]
	public enum InputStreamOptions : uint
	{
		None = 0,
	}
}
