// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml
{
	public class RoutedEventArgs
	{
		public RoutedEventArgs()
		{
		}

		public object OriginalSource { get; internal set; }

		/// <summary>Backs the Handled property of the event kinds that have one.</summary>
		internal bool HandledCore { get; set; }
	}
}
