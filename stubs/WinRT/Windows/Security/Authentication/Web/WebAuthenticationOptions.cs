// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.Security.Authentication.Web
{
	[Flags]
	public enum WebAuthenticationOptions : uint
	{
		None = 0,
	}
}
