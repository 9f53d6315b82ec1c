// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Notifications
{
	public sealed class ToastDismissedEventArgs
	{
		internal ToastDismissedEventArgs(ToastDismissalReason reason)
		{
			Reason = reason;
		}

		public ToastDismissalReason Reason { get; }
	}
}
