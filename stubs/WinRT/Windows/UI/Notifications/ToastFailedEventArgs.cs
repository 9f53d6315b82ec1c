// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Notifications
{
	public sealed class ToastFailedEventArgs
	{
		private ToastFailedEventArgs()
		{
		}

		public Exception ErrorCode { get; }
	}
}
