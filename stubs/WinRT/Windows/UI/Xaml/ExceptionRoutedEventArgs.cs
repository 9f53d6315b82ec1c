// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml
{
	public sealed class ExceptionRoutedEventArgs : RoutedEventArgs
	{
		internal ExceptionRoutedEventArgs(string errorMessage)
		{
			ErrorMessage = errorMessage;
		}

		public string ErrorMessage { get; }
	}
}
