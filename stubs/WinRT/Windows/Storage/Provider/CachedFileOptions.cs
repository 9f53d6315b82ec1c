// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.Storage.Provider
{
	[Flags]
	public enum CachedFileOptions : uint
	{
		None = 0,
		RequireUpdateOnAccess = 1,
	}
}
