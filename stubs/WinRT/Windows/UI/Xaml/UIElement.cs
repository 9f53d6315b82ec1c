// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.Foundation;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;

namespace Windows.UI.Xaml
{
	/// <summary>
	/// An element of the UI tree: parent and children, visibility, the layout values that
	/// Measure/Arrange record, and routed input events kept per <see cref="RoutedEvent"/>.
	/// There is no rendering and no input engine: events are raised by the stand-in's own
	/// actions (focus) and by the host.
	/// </summary>
	public class UIElement : DependencyObject
	{
		private readonly Dictionary<RoutedEvent, List<KeyValuePair<Delegate, bool>>> _handlers = new Dictionary<RoutedEvent, List<KeyValuePair<Delegate, bool>>>();
		private Size _lastAvailableSize;
		private Rect _lastFinalRect;
		private bool _measured;
		private bool _arranged;

		internal UIElement()
		{
		}

		public static DependencyProperty VisibilityProperty { get; } = DependencyProperty.Register("Visibility", typeof(Visibility), typeof(UIElement), new PropertyMetadata(Visibility.Visible));
		public static DependencyProperty OpacityProperty { get; } = DependencyProperty.Register("Opacity", typeof(double), typeof(UIElement), new PropertyMetadata(1.0));
		public static DependencyProperty RenderTransformProperty { get; } = DependencyProperty.Register("RenderTransform", typeof(Transform), typeof(UIElement), new PropertyMetadata(null));
		public static DependencyProperty RenderTransformOriginProperty { get; } = DependencyProperty.Register("RenderTransformOrigin", typeof(Point), typeof(UIElement), new PropertyMetadata(new Point()));
		public static DependencyProperty ProjectionProperty { get; } = DependencyProperty.Register("Projection", typeof(Projection), typeof(UIElement), new PropertyMetadata(null));
		public static DependencyProperty ClipProperty { get; } = DependencyProperty.Register("Clip", typeof(RectangleGeometry), typeof(UIElement), new PropertyMetadata(null));
		public static DependencyProperty IsHitTestVisibleProperty { get; } = DependencyProperty.Register("IsHitTestVisible", typeof(bool), typeof(UIElement), new PropertyMetadata(true));
		public static DependencyProperty IsTapEnabledProperty { get; } = DependencyProperty.Register("IsTapEnabled", typeof(bool), typeof(UIElement), new PropertyMetadata(true));
		public static DependencyProperty IsDoubleTapEnabledProperty { get; } = DependencyProperty.Register("IsDoubleTapEnabled", typeof(bool), typeof(UIElement), new PropertyMetadata(true));
		public static DependencyProperty IsRightTapEnabledProperty { get; } = DependencyProperty.Register("IsRightTapEnabled", typeof(bool), typeof(UIElement), new PropertyMetadata(true));
		public static DependencyProperty IsHoldingEnabledProperty { get; } = DependencyProperty.Register("IsHoldingEnabled", typeof(bool), typeof(UIElement), new PropertyMetadata(true));
		public static DependencyProperty ManipulationModeProperty { get; } = DependencyProperty.Register("ManipulationMode", typeof(ManipulationModes), typeof(UIElement), new PropertyMetadata(ManipulationModes.System));

		public static RoutedEvent TappedEvent { get; } = new RoutedEvent("Tapped", (d, s, e) => ((TappedEventHandler)d)(s, (TappedRoutedEventArgs)e));
		public static RoutedEvent DoubleTappedEvent { get; } = new RoutedEvent("DoubleTapped", (d, s, e) => ((DoubleTappedEventHandler)d)(s, (DoubleTappedRoutedEventArgs)e));
		public static RoutedEvent RightTappedEvent { get; } = new RoutedEvent("RightTapped", (d, s, e) => ((RightTappedEventHandler)d)(s, (RightTappedRoutedEventArgs)e));
		public static RoutedEvent HoldingEvent { get; } = new RoutedEvent("Holding", (d, s, e) => ((HoldingEventHandler)d)(s, (HoldingRoutedEventArgs)e));
		public static RoutedEvent KeyDownEvent { get; } = new RoutedEvent("KeyDown", (d, s, e) => ((KeyEventHandler)d)(s, (KeyRoutedEventArgs)e));
		public static RoutedEvent KeyUpEvent { get; } = new RoutedEvent("KeyUp", (d, s, e) => ((KeyEventHandler)d)(s, (KeyRoutedEventArgs)e));
		public static RoutedEvent PointerPressedEvent { get; } = new RoutedEvent("PointerPressed", InvokePointer);
		public static RoutedEvent PointerMovedEvent { get; } = new RoutedEvent("PointerMoved", InvokePointer);
		public static RoutedEvent PointerReleasedEvent { get; } = new RoutedEvent("PointerReleased", InvokePointer);
		public static RoutedEvent PointerEnteredEvent { get; } = new RoutedEvent("PointerEntered", InvokePointer);
		public static RoutedEvent PointerExitedEvent { get; } = new RoutedEvent("PointerExited", InvokePointer);
		public static RoutedEvent PointerCanceledEvent { get; } = new RoutedEvent("PointerCanceled", InvokePointer);
		public static RoutedEvent PointerCaptureLostEvent { get; } = new RoutedEvent("PointerCaptureLost", InvokePointer);
		public static RoutedEvent PointerWheelChangedEvent { get; } = new RoutedEvent("PointerWheelChanged", InvokePointer);
		internal static RoutedEvent GotFocusEvent { get; } = new RoutedEvent("GotFocus", InvokeRouted);
		internal static RoutedEvent LostFocusEvent { get; } = new RoutedEvent("LostFocus", InvokeRouted);
		internal static RoutedEvent ManipulationStartingEvent { get; } = new RoutedEvent("ManipulationStarting", (d, s, e) => ((ManipulationStartingEventHandler)d)(s, (ManipulationStartingRoutedEventArgs)e));
		internal static RoutedEvent ManipulationStartedEvent { get; } = new RoutedEvent("ManipulationStarted", (d, s, e) => ((ManipulationStartedEventHandler)d)(s, (ManipulationStartedRoutedEventArgs)e));
		internal static RoutedEvent ManipulationCompletedEvent { get; } = new RoutedEvent("ManipulationCompleted", (d, s, e) => ((ManipulationCompletedEventHandler)d)(s, (ManipulationCompletedRoutedEventArgs)e));

		public Visibility Visibility { get => (Visibility)GetValue(VisibilityProperty); set => SetValue(VisibilityProperty, value); }
		public double Opacity { get => (double)GetValue(OpacityProperty); set => SetValue(OpacityProperty, value); }
		public Transform RenderTransform { get => (Transform)GetValue(RenderTransformProperty); set => SetValue(RenderTransformProperty, value); }
		public Point RenderTransformOrigin { get => (Point)GetValue(RenderTransformOriginProperty); set => SetValue(RenderTransformOriginProperty, value); }
		public Projection Projection { get => (Projection)GetValue(ProjectionProperty); set => SetValue(ProjectionProperty, value); }
		public RectangleGeometry Clip { get => (RectangleGeometry)GetValue(ClipProperty); set => SetValue(ClipProperty, value); }
		public bool IsHitTestVisible { get => (bool)GetValue(IsHitTestVisibleProperty); set => SetValue(IsHitTestVisibleProperty, value); }
		public bool IsTapEnabled { get => (bool)GetValue(IsTapEnabledProperty); set => SetValue(IsTapEnabledProperty, value); }
		public bool IsDoubleTapEnabled { get => (bool)GetValue(IsDoubleTapEnabledProperty); set => SetValue(IsDoubleTapEnabledProperty, value); }
		public bool IsRightTapEnabled { get => (bool)GetValue(IsRightTapEnabledProperty); set => SetValue(IsRightTapEnabledProperty, value); }
		public bool IsHoldingEnabled { get => (bool)GetValue(IsHoldingEnabledProperty); set => SetValue(IsHoldingEnabledProperty, value); }
		public ManipulationModes ManipulationMode { get => (ManipulationModes)GetValue(ManipulationModeProperty); set => SetValue(ManipulationModeProperty, value); }

		/// <summary>The size Measure asked for (margins included).</summary>
		public Size DesiredSize { get; private set; }

		/// <summary>The size the last Arrange gave.</summary>
		public Size RenderSize { get; private set; }

		public event TappedEventHandler Tapped { add => AddHandler(TappedEvent, value, false); remove => RemoveHandler(TappedEvent, value); }
		public event DoubleTappedEventHandler DoubleTapped { add => AddHandler(DoubleTappedEvent, value, false); remove => RemoveHandler(DoubleTappedEvent, value); }
		public event RightTappedEventHandler RightTapped { add => AddHandler(RightTappedEvent, value, false); remove => RemoveHandler(RightTappedEvent, value); }
		public event HoldingEventHandler Holding { add => AddHandler(HoldingEvent, value, false); remove => RemoveHandler(HoldingEvent, value); }
		public event KeyEventHandler KeyDown { add => AddHandler(KeyDownEvent, value, false); remove => RemoveHandler(KeyDownEvent, value); }
		public event KeyEventHandler KeyUp { add => AddHandler(KeyUpEvent, value, false); remove => RemoveHandler(KeyUpEvent, value); }
		public event PointerEventHandler PointerPressed { add => AddHandler(PointerPressedEvent, value, false); remove => RemoveHandler(PointerPressedEvent, value); }
		public event PointerEventHandler PointerMoved { add => AddHandler(PointerMovedEvent, value, false); remove => RemoveHandler(PointerMovedEvent, value); }
		public event PointerEventHandler PointerReleased { add => AddHandler(PointerReleasedEvent, value, false); remove => RemoveHandler(PointerReleasedEvent, value); }
		public event PointerEventHandler PointerEntered { add => AddHandler(PointerEnteredEvent, value, false); remove => RemoveHandler(PointerEnteredEvent, value); }
		public event PointerEventHandler PointerExited { add => AddHandler(PointerExitedEvent, value, false); remove => RemoveHandler(PointerExitedEvent, value); }
		public event PointerEventHandler PointerCanceled { add => AddHandler(PointerCanceledEvent, value, false); remove => RemoveHandler(PointerCanceledEvent, value); }
		public event PointerEventHandler PointerCaptureLost { add => AddHandler(PointerCaptureLostEvent, value, false); remove => RemoveHandler(PointerCaptureLostEvent, value); }
		public event PointerEventHandler PointerWheelChanged { add => AddHandler(PointerWheelChangedEvent, value, false); remove => RemoveHandler(PointerWheelChangedEvent, value); }
		public event RoutedEventHandler GotFocus { add => AddHandler(GotFocusEvent, value, false); remove => RemoveHandler(GotFocusEvent, value); }
		public event RoutedEventHandler LostFocus { add => AddHandler(LostFocusEvent, value, false); remove => RemoveHandler(LostFocusEvent, value); }
		public event ManipulationStartingEventHandler ManipulationStarting { add => AddHandler(ManipulationStartingEvent, value, false); remove => RemoveHandler(ManipulationStartingEvent, value); }
		public event ManipulationStartedEventHandler ManipulationStarted { add => AddHandler(ManipulationStartedEvent, value, false); remove => RemoveHandler(ManipulationStartedEvent, value); }
		public event ManipulationCompletedEventHandler ManipulationCompleted { add => AddHandler(ManipulationCompletedEvent, value, false); remove => RemoveHandler(ManipulationCompletedEvent, value); }

		/// <summary>The element this one is a child of (panel, border, content, popup), or null.</summary>
		internal DependencyObject ParentElement { get; private set; }

		/// <summary>True while the element is in the window's tree (between Loaded and Unloaded).</summary>
		internal bool IsInLiveTree { get; private set; }

		internal override DependencyObject InheritanceParent => ParentElement;

		/// <summary>False for elements whose child is shown elsewhere (a popup's child is live only while the popup is open).</summary>
		internal virtual bool ChildrenShareLiveTree => true;

		/// <summary>The element's children in the tree (what VisualTreeHelper walks).</summary>
		internal virtual IEnumerable<UIElement> GetChildElements()
		{
			yield break;
		}

		public void AddHandler(RoutedEvent routedEvent, object handler, bool handledEventsToo)
		{
			if (routedEvent == null) throw new ArgumentNullException(nameof(routedEvent));
			if (!(handler is Delegate d)) return;
			if (!_handlers.TryGetValue(routedEvent, out var list)) _handlers[routedEvent] = list = new List<KeyValuePair<Delegate, bool>>();
			list.Add(new KeyValuePair<Delegate, bool>(d, handledEventsToo));
		}

		public void RemoveHandler(RoutedEvent routedEvent, object handler)
		{
			if (routedEvent == null || handler == null) return;
			if (!_handlers.TryGetValue(routedEvent, out var list)) return;
			for (var i = list.Count - 1; i >= 0; i--)
			{
				if (Equals(list[i].Key, handler))
				{
					list.RemoveAt(i);
					return;
				}
			}
		}

		/// <summary>Raises a routed event here and bubbles it up the parents until it is handled.</summary>
		internal void RaiseEvent(RoutedEvent routedEvent, RoutedEventArgs args)
		{
			if (args.OriginalSource == null) args.OriginalSource = this;
			for (var element = this; element != null; element = element.ParentElement as UIElement)
			{
				element.OnRoutedEvent(routedEvent, args);
				if (element._handlers.TryGetValue(routedEvent, out var list))
				{
					foreach (var entry in list.ToArray())
					{
						if (!args.HandledCore || entry.Value) routedEvent.Invoke(entry.Key, element, args);
					}
				}
			}
		}

		/// <summary>The class handler run before the instance handlers (Control's OnTapped, OnGotFocus…).</summary>
		internal virtual void OnRoutedEvent(RoutedEvent routedEvent, RoutedEventArgs args)
		{
		}

		/// <summary>
		/// Unlike the platform, which skips a measure when the available size and the element's
		/// state are unchanged, this always calls MeasureCore again. Arrange likewise always calls
		/// ArrangeCore.
		/// </summary>
		public void Measure(Size availableSize)
		{
			_measured = true;
			_lastAvailableSize = availableSize;
			DesiredSize = Visibility == Visibility.Collapsed ? new Size(0, 0) : MeasureCore(availableSize);
		}

		public void Arrange(Rect finalRect)
		{
			_arranged = true;
			_lastFinalRect = finalRect;
			var old = RenderSize;
			RenderSize = Visibility == Visibility.Collapsed ? new Size(0, 0) : ArrangeCore(finalRect);
			if (old != RenderSize) OnRenderSizeChanged(old, RenderSize);
		}

		internal virtual Size MeasureCore(Size availableSize) => new Size(0, 0);

		internal virtual Size ArrangeCore(Rect finalRect) => new Size(Math.Max(0, finalRect.Width), Math.Max(0, finalRect.Height));

		internal virtual void OnRenderSizeChanged(Size previousSize, Size newSize)
		{
		}

		/// <summary>
		/// Unlike the platform, which marks only this element as invalid and then re-measures just
		/// the invalid elements, this queues one pass over the whole window content and the open
		/// popups. It does so only while the element is in the live tree, and InvalidateArrange
		/// does exactly the same.
		/// </summary>
		public void InvalidateMeasure() => Window.ScheduleLayout(this);

		public void InvalidateArrange() => Window.ScheduleLayout(this);

		/// <summary>Runs the element's measure and arrange again with the sizes it last had.</summary>
		public void UpdateLayout()
		{
			// Unlike the platform's UpdateLayout, which runs the pending layout pass for the whole
			// tree at once, this only repeats this element's own last Measure and Arrange. An
			// element never measured or arranged is left alone, and a pass already queued on the
			// window still runs.
			if (_measured) Measure(_lastAvailableSize);
			if (_arranged) Arrange(_lastFinalRect);
		}

		/// <summary>A transform from this element's coordinates to <paramref name="visual"/>'s (null: the window).</summary>
		public GeneralTransform TransformToVisual(UIElement visual)
		{
			// Unlike the platform, which applies every render transform and projection along both
			// chains, this sums only the arranged offsets and the translation parts of
			// TranslateTransform and CompositeTransform. Scale, rotation, RenderTransformOrigin
			// and other transform types are ignored, and the result is always a
			// TranslateTransform.
			var mine = PositionInWindow();
			var theirs = visual == null ? new Point() : visual.PositionInWindow();
			return new TranslateTransform { X = mine.X - theirs.X, Y = mine.Y - theirs.Y };
		}

		private Point PositionInWindow()
		{
			double x = 0, y = 0;
			for (var element = this; element != null; element = element.ParentElement as UIElement)
			{
				x += element._lastFinalRect.X;
				y += element._lastFinalRect.Y;
				if (element.RenderTransform is TranslateTransform t)
				{
					x += t.X;
					y += t.Y;
				}
				else if (element.RenderTransform is CompositeTransform c)
				{
					x += c.TranslateX;
					y += c.TranslateY;
				}
			}
			return new Point(x, y);
		}

		/// <summary>Makes <paramref name="child"/> a child of this element (and live if this one is).</summary>
		internal void AttachChild(UIElement child)
		{
			if (child == null) return;
			if (child.ParentElement is UIElement oldParent && oldParent != this) oldParent.DetachChild(child);
			var oldContext = child.GetValue(FrameworkElement.DataContextProperty);
			child.ParentElement = this;
			child.OnInheritedValueChanged(FrameworkElement.DataContextProperty, oldContext, child.GetValue(FrameworkElement.DataContextProperty));
			Window.ScheduleLayout(this);
			if (IsInLiveTree && ChildrenShareLiveTree) child.EnterLiveTree();
		}

		internal void DetachChild(UIElement child)
		{
			if (child == null || child.ParentElement != this) return;
			var oldContext = child.GetValue(FrameworkElement.DataContextProperty);
			child.ParentElement = null;
			if (child.IsInLiveTree) child.LeaveLiveTree();
			child.OnInheritedValueChanged(FrameworkElement.DataContextProperty, oldContext, child.GetValue(FrameworkElement.DataContextProperty));
			Window.ScheduleLayout(this);
		}

		internal void EnterLiveTree()
		{
			if (IsInLiveTree) return;
			IsInLiveTree = true;
			OnEnteringLiveTree();
			foreach (var child in GetChildElements().ToList()) child.EnterLiveTree();
			OnEnteredLiveTree();
		}

		internal void LeaveLiveTree()
		{
			if (!IsInLiveTree) return;
			IsInLiveTree = false;
			foreach (var child in GetChildElements().ToList()) child.LeaveLiveTree();
			OnLeftLiveTree();
		}

		internal virtual void OnEnteringLiveTree()
		{
		}

		internal virtual void OnEnteredLiveTree()
		{
		}

		internal virtual void OnLeftLiveTree()
		{
		}

		internal override void OnPropertyChangedInternal(DependencyPropertyChangedEventArgs e)
		{
			if (e.Property.Inherits)
			{
				foreach (var child in GetChildElements().ToList()) child.OnInheritedValueChanged(e.Property, e.OldValue, e.NewValue);
			}
			else if (e.Property == VisibilityProperty)
			{
				Window.ScheduleLayout(this);
			}
		}

		private static void InvokePointer(Delegate d, object sender, RoutedEventArgs e) => ((PointerEventHandler)d)(sender, (PointerRoutedEventArgs)e);

		private static void InvokeRouted(Delegate d, object sender, RoutedEventArgs e) => ((RoutedEventHandler)d)(sender, e);
	}
}
