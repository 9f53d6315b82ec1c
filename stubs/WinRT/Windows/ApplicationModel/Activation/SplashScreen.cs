// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Foundation;
using Windows.UI.Xaml;

namespace Windows.ApplicationModel.Activation
{
	public sealed class SplashScreen
	{
		internal SplashScreen()
		{
		}

		public event TypedEventHandler<SplashScreen, object> Dismissed;
	}
}
