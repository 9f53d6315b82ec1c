// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml
{
	public sealed class BindingFailedEventArgs
	{
		internal BindingFailedEventArgs(string message)
		{
			Message = message;
		}

		public string Message { get; }
	}
}
