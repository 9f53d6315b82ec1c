// Part of the stand-in for the Windows Runtime.
using System;
using Windows.UI.Core;
using Windows.UI.Xaml;

namespace Windows.ApplicationModel.Core
{
	public sealed class CoreApplicationView
	{
		internal CoreApplicationView()
		{
		}

		public CoreWindow CoreWindow => Window.Main.CoreWindow;

		public CoreDispatcher Dispatcher => Window.Main.Dispatcher;
	}
}
