// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml
{
	public sealed class UnhandledExceptionEventArgs
	{
		internal UnhandledExceptionEventArgs(Exception exception)
		{
			Exception = exception;
			Message = exception?.Message;
		}

		public Exception Exception { get; }

		public string Message { get; }

		public bool Handled { get; set; }
	}
}
