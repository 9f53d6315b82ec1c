// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Web;

namespace Windows.UI.Xaml.Controls
{
	public sealed class WebViewNavigationFailedEventArgs
	{
		internal WebViewNavigationFailedEventArgs(Uri uri, WebErrorStatus webErrorStatus)
		{
			Uri = uri;
			WebErrorStatus = webErrorStatus;
		}

		public Uri Uri { get; }

		public WebErrorStatus WebErrorStatus { get; }
	}
}
