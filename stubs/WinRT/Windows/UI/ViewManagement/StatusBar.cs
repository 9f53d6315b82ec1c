// Part of the stand-in for the Windows Runtime.
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.UI.Xaml;

namespace Windows.UI.ViewManagement
{
	/// <summary>The phone's status bar: shown or hidden, its colours and its progress indicator are kept.</summary>
	public sealed class StatusBar
	{
		private static readonly StatusBar _current = new StatusBar();
		private const double Height = 26.67;

		private StatusBar()
		{
			ProgressIndicator = new StatusBarProgressIndicator();
		}

		public static StatusBar GetForCurrentView() => _current;

		public StatusBarProgressIndicator ProgressIndicator { get; }

		public Color? BackgroundColor { get; set; }

		public Color? ForegroundColor { get; set; }

		public double BackgroundOpacity { get; set; }

		public bool IsVisible { get; private set; } = true;

		/// <summary>
		/// This stub always puts the bar across the top at one fixed height; on the phone the bar
		/// moves to the side in landscape.
		/// </summary>
		public Rect OccludedRect => IsVisible ? new Rect(0, 0, Window.Main.Bounds.Width, Height) : new Rect(0, 0, 0, 0);

		public event TypedEventHandler<StatusBar, object> Showing;

		public event TypedEventHandler<StatusBar, object> Hiding;

		public IAsyncAction ShowAsync()
		{
			SetVisible(true);
			return AsyncInfo.CompletedAction();
		}

		public IAsyncAction HideAsync()
		{
			SetVisible(false);
			return AsyncInfo.CompletedAction();
		}

		private void SetVisible(bool visible)
		{
			if (IsVisible == visible) return;
			IsVisible = visible;
			if (visible) Showing?.Invoke(this, null);
			else Hiding?.Invoke(this, null);
			ApplicationView.GetForCurrentView().OnChromeChanged();
		}
	}
}
