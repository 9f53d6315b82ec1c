// Part of the stand-in for the Windows Runtime.
using System;
using System.Linq;
using Windows.Foundation;
using Windows.UI.Xaml;

namespace Windows.UI.ViewManagement
{
	/// <summary>The app's view: its visible part is the window less the status bar while that is shown.</summary>
	public sealed class ApplicationView
	{
		private static readonly ApplicationView _current = new ApplicationView();
		private Rect _lastVisibleBounds;

		private ApplicationView()
		{
			_lastVisibleBounds = ComputeVisibleBounds();
		}

		public static ApplicationView GetForCurrentView() => _current;

		public int Id => 1;

		public string Title { get; set; } = string.Empty;

		public ApplicationViewBoundsMode DesiredBoundsMode { get; private set; } = ApplicationViewBoundsMode.UseVisible;

		public Rect VisibleBounds => ComputeVisibleBounds();

		public event TypedEventHandler<ApplicationView, object> VisibleBoundsChanged;

		public bool SetDesiredBoundsMode(ApplicationViewBoundsMode boundsMode)
		{
			DesiredBoundsMode = boundsMode;
			return true;
		}

		/// <summary>Called when something that takes room (the status bar) changed.</summary>
		internal void OnChromeChanged()
		{
			var bounds = ComputeVisibleBounds();
			if (bounds == _lastVisibleBounds) return;
			_lastVisibleBounds = bounds;
			VisibleBoundsChanged?.Invoke(this, null);
		}

		private static Rect ComputeVisibleBounds()
		{
			var window = Window.Main.Bounds;
			var top = StatusBar.GetForCurrentView().OccludedRect.Height;
			return new Rect(window.X, window.Y + top, window.Width, Math.Max(0, window.Height - top));
		}
	}
}
