// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Foundation;
using Windows.UI.Xaml;

namespace Windows.UI.ViewManagement
{
	/// <summary>The soft keyboard: it shows while a text box has the focus and covers the lower part of the window.</summary>
	public sealed class InputPane
	{
		private static readonly InputPane _current = new InputPane();

		private InputPane()
		{
		}

		public static InputPane GetForCurrentView() => _current;

		public Rect OccludedRect { get; private set; } = new Rect(0, 0, 0, 0);

		public bool Visible => OccludedRect.Height > 0;

		public event TypedEventHandler<InputPane, InputPaneVisibilityEventArgs> Showing;

		public event TypedEventHandler<InputPane, InputPaneVisibilityEventArgs> Hiding;

		internal void SetVisible(bool visible)
		{
			if (visible == Visible) return;
			var bounds = Window.Main.Bounds;
			var height = Math.Round(bounds.Height * 0.4);
			OccludedRect = visible ? new Rect(0, bounds.Height - height, bounds.Width, height) : new Rect(0, 0, 0, 0);
			var args = new InputPaneVisibilityEventArgs(OccludedRect);
			if (visible) Showing?.Invoke(this, args);
			else Hiding?.Invoke(this, args);
		}
	}
}
