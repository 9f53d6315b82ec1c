// Part of the stand-in for the Windows Runtime.
using System;
using Windows.UI.Xaml.Controls;

namespace Windows.UI.Xaml
{
	public sealed class VisualStateChangedEventArgs
	{
		public VisualState OldState { get; set; }

		public VisualState NewState { get; set; }

		public Control Control { get; set; }
	}
}
