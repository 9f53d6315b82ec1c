// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Controls
{
	public sealed class WebViewNavigationStartingEventArgs
	{
		internal WebViewNavigationStartingEventArgs(Uri uri)
		{
			Uri = uri;
		}

		public Uri Uri { get; }

		public bool Cancel { get; set; }
	}
}
