// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;

namespace Windows.UI.Xaml.Controls
{
	/// <summary>Shows one of two views (zoomed in or out) and tells both views when it switches.</summary>
	public sealed class SemanticZoom : Control
	{
		public SemanticZoom()
		{
		}

		public static DependencyProperty ZoomedInViewProperty { get; } = DependencyProperty.Register("ZoomedInView", typeof(ISemanticZoomInformation), typeof(SemanticZoom), new PropertyMetadata(null, OnViewChanged));
		public static DependencyProperty ZoomedOutViewProperty { get; } = DependencyProperty.Register("ZoomedOutView", typeof(ISemanticZoomInformation), typeof(SemanticZoom), new PropertyMetadata(null, OnViewChanged));
		public static DependencyProperty IsZoomedInViewActiveProperty { get; } = DependencyProperty.Register("IsZoomedInViewActive", typeof(bool), typeof(SemanticZoom), new PropertyMetadata(true, OnIsZoomedInViewActiveChanged));

		public ISemanticZoomInformation ZoomedInView { get => (ISemanticZoomInformation)GetValue(ZoomedInViewProperty); set => SetValue(ZoomedInViewProperty, value); }
		public ISemanticZoomInformation ZoomedOutView { get => (ISemanticZoomInformation)GetValue(ZoomedOutViewProperty); set => SetValue(ZoomedOutViewProperty, value); }
		public bool IsZoomedInViewActive { get => (bool)GetValue(IsZoomedInViewActiveProperty); set => SetValue(IsZoomedInViewActiveProperty, value); }

		internal override IEnumerable<UIElement> GetChildElements()
		{
			if ((IsZoomedInViewActive ? ZoomedInView : ZoomedOutView) is UIElement active) yield return active;
		}

		private static void OnViewChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var zoom = (SemanticZoom)d;
			zoom.DetachChild(e.OldValue as UIElement);
			if (e.NewValue is ISemanticZoomInformation view)
			{
				view.SemanticZoomOwner = zoom;
				view.IsZoomedInView = e.Property == ZoomedInViewProperty;
				view.IsActiveView = view.IsZoomedInView == zoom.IsZoomedInViewActive;
				if (view.IsActiveView) zoom.AttachChild(view as UIElement);
			}
		}

		/// <summary>
		/// Switches at once, with no animation. It raises no ViewChangeStarted or
		/// ViewChangeCompleted events, which UWP's SemanticZoom has.
		/// </summary>
		private static void OnIsZoomedInViewActiveChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var zoom = (SemanticZoom)d;
			var zoomIn = (bool)e.NewValue;
			var from = zoomIn ? zoom.ZoomedOutView : zoom.ZoomedInView;
			var to = zoomIn ? zoom.ZoomedInView : zoom.ZoomedOutView;
			var source = new SemanticZoomLocation();
			var destination = new SemanticZoomLocation();
			from?.InitializeViewChange();
			to?.InitializeViewChange();
			from?.StartViewChangeFrom(source, destination);
			to?.StartViewChangeTo(source, destination);
			if (from != null)
			{
				from.IsActiveView = false;
				zoom.DetachChild(from as UIElement);
			}
			if (to != null)
			{
				to.IsActiveView = true;
				zoom.AttachChild(to as UIElement);
				to.MakeVisible(destination);
			}
			from?.CompleteViewChangeFrom(source, destination);
			to?.CompleteViewChangeTo(source, destination);
			from?.CompleteViewChange();
			to?.CompleteViewChange();
		}
	}
}
