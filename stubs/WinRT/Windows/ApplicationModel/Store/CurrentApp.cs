// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.ApplicationModel.Store
{
	/// <summary>The app as the store knows it; this copy was not installed from the store, so it has no store id.</summary>
	public static class CurrentApp
	{
		public static Guid AppId => Guid.Empty;
	}
}
