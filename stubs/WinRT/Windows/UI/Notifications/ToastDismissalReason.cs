// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Notifications
{
	public enum ToastDismissalReason
	{
		UserCanceled = 0,
		ApplicationHidden = 1,
		TimedOut = 2,
	}
}
