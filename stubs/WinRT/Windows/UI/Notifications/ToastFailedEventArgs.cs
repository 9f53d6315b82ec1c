// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Notifications
{
	public sealed class ToastFailedEventArgs
	{
		internal ToastFailedEventArgs(Exception errorCode)
		{
			ErrorCode = errorCode;
		}

		public Exception ErrorCode { get; }
	}
}
