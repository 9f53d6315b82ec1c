// Part of the stand-in for the Windows Runtime.
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;

namespace Windows.UI.ViewManagement
{
	/// <summary>The progress shown in the status bar: text, value (null: indeterminate) and whether it is shown.</summary>
	public sealed class StatusBarProgressIndicator
	{
		internal StatusBarProgressIndicator()
		{
		}

		public string Text { get; set; }

		public bool IsVisible { get; private set; }

		public IAsyncAction ShowAsync()
		{
			IsVisible = true;
			return AsyncInfo.CompletedAction();
		}

		public IAsyncAction HideAsync()
		{
			IsVisible = false;
			return AsyncInfo.CompletedAction();
		}
	}
}
