// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Navigation
{
	public sealed class NavigationFailedEventArgs
	{
		internal NavigationFailedEventArgs(Exception exception, Type sourcePageType)
		{
			Exception = exception;
			SourcePageType = sourcePageType;
		}

		public Exception Exception { get; }

		public Type SourcePageType { get; }

		public bool Handled { get; set; }
	}
}
