// Part of the stand-in for the Windows Runtime.
using System;
using Windows.UI.Popups;

namespace Windows.UI.Xaml.Controls.Primitives
{
	/// <summary>A flyout: shown in a popup over its target until hidden; the attached flyout of an element is kept per element.</summary>
	public class FlyoutBase : DependencyObject
	{
		private Popup _popup;

		protected FlyoutBase()
		{
		}

		public static DependencyProperty AttachedFlyoutProperty { get; } = DependencyProperty.RegisterAttached("AttachedFlyout", typeof(FlyoutBase), typeof(FlyoutBase), new PropertyMetadata(null));
		public static DependencyProperty PlacementProperty { get; } = DependencyProperty.Register("Placement", typeof(FlyoutPlacementMode), typeof(FlyoutBase), new PropertyMetadata(FlyoutPlacementMode.Top));

		public FlyoutPlacementMode Placement { get => (FlyoutPlacementMode)GetValue(PlacementProperty); set => SetValue(PlacementProperty, value); }

		public event EventHandler<object> Opening;

		public event EventHandler<object> Opened;

		public event EventHandler<object> Closed;

		internal bool IsOpen => _popup != null && _popup.IsOpen;

		public static FlyoutBase GetAttachedFlyout(FrameworkElement element) => (FlyoutBase)element.GetValue(AttachedFlyoutProperty);

		public static void ShowAttachedFlyout(FrameworkElement flyoutOwner)
		{
			var flyout = GetAttachedFlyout(flyoutOwner) ?? throw new ArgumentException("The element has no attached flyout.", nameof(flyoutOwner));
			flyout.ShowAt(flyoutOwner);
		}

		public void ShowAt(FrameworkElement placementTarget)
		{
			if (IsOpen) return;
			Opening?.Invoke(this, null);
			var presenter = CreatePresenter();
			if (presenter is FrameworkElement fe && placementTarget != null) fe.DataContext = placementTarget.DataContext;
			// The new popup keeps zero offsets, so Placement and the target's position go unused,
			// unlike the real flyout, which positions itself against its target as Placement asks.
			_popup = new Popup { Child = presenter };
			_popup.IsOpen = true;
			Opened?.Invoke(this, null);
		}

		public void Hide()
		{
			var popup = _popup;
			if (popup == null) return;
			_popup = null;
			popup.IsOpen = false;
			popup.Child = null;
			Closed?.Invoke(this, null);
		}

		protected virtual Control CreatePresenter() => new ContentControl();
	}
}
