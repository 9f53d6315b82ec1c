// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.ApplicationModel.Core
{
	public static class CoreApplication
	{
		public static CoreApplicationView MainView { get; } = new CoreApplicationView();
	}
}
