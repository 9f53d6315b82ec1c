// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Web;

namespace Windows.UI.Xaml.Controls
{
	public sealed class WebViewNavigationCompletedEventArgs
	{
		internal WebViewNavigationCompletedEventArgs(Uri uri, bool isSuccess, WebErrorStatus webErrorStatus)
		{
			Uri = uri;
			IsSuccess = isSuccess;
			WebErrorStatus = webErrorStatus;
		}

		public Uri Uri { get; }

		public bool IsSuccess { get; }

		public WebErrorStatus WebErrorStatus { get; }
	}
}
