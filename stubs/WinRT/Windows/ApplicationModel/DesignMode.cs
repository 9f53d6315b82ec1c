// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.ApplicationModel
{
	public static class DesignMode
	{
		/// <summary>False: the code runs in the app, never in a designer.</summary>
		public static bool DesignModeEnabled => false;
	}
}
