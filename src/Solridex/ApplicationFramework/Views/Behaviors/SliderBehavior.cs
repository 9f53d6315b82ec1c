/*
 * Tracks whether the user is dragging a Slider by setting IsManuallySliding to true on press, or
 * on enter or move while in contact, and to false on release or capture loss. The event
 * subscriptions cast AssociatedObject straight to Slider, so attaching to any other element fails
 * at that cast. Both subscriptions run on the dispatcher scheduler and are gathered into one
 * disposable returned from Attach, so detaching removes every handler.
 */
using System;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using velneNex.Umbrella.Extensions;
using System.Reactive.Disposables;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using velneNex.Umbrella.Views.Behaviors;
using System.Diagnostics.CodeAnalysis;

namespace ApplicationFramework.Views.Behaviors
{
	/// <summary>
	/// Behavior that detects, and exposes, when a slider is currently being manually slided by the user.
	/// </summary>
	public class SliderBehavior : BehaviorBase<FrameworkElement>
	{
		/// <summary>
		/// Stays false until the first press or in-contact pointer event after attaching.
		/// </summary>
		public static readonly DependencyProperty IsManuallySlidingProperty = DependencyProperty.Register(
			"IsManuallySliding",
			typeof(bool),
			typeof(SliderBehavior),
			new PropertyMetadata(false));

		public bool IsManuallySliding
		{
			get { return (bool)GetValue(IsManuallySlidingProperty); }
			set { SetValue(IsManuallySlidingProperty, value); }
		}

		[SuppressMessage("velnenex.Usage", "NV2005", Justification = "No logic. only listening to event to update a property")]
		protected override IDisposable Attach()
		{
			// Owns both merged subscriptions; disposing it detaches all five pointer event
			// handlers.
			var disposables = new CompositeDisposable();

			// Entering counts only when the pointer is already in contact, for example a finger
			// dragged onto the slider; a hovering mouse is filtered out.
			var pointerEnteredLoaded = Observable
				.FromEventPattern<PointerEventHandler, PointerRoutedEventArgs>(
					h => ((Slider)AssociatedObject).PointerEntered += h,
					h => ((Slider)AssociatedObject).PointerEntered -= h,
					DispatcherScheduler)
				.Where(ep => ep.EventArgs.Pointer.IsInContact)
				.SelectUnit();

			// Typed with RoutedEventArgs, a base of PointerRoutedEventArgs; no contact filter is
			// needed because a press implies contact.
			var pointerPressedLoaded = Observable
				.FromEventPattern<PointerEventHandler, RoutedEventArgs>(
					h => ((Slider)AssociatedObject).PointerPressed += h,
					h => ((Slider)AssociatedObject).PointerPressed -= h,
					DispatcherScheduler)
				.SelectUnit();

			// Filtered like PointerEntered so moving a mouse over the slider without pressing does
			// not set the flag.
			var pointerMovedLoaded = Observable
				.FromEventPattern<PointerEventHandler, PointerRoutedEventArgs>(
					h => ((Slider)AssociatedObject).PointerMoved += h,
					h => ((Slider)AssociatedObject).PointerMoved -= h,
					DispatcherScheduler)
				.Where(ep => ep.EventArgs.Pointer.IsInContact)
				.SelectUnit();

			var pointerReleasedLoaded = Observable
				.FromEventPattern<PointerEventHandler, RoutedEventArgs>(
					h => ((Slider)AssociatedObject).PointerReleased += h,
					h => ((Slider)AssociatedObject).PointerReleased -= h,
					DispatcherScheduler)
				.SelectUnit();

			// Capture loss ends a drag whose release never reaches the slider, such as when
			// capture moves to another element.
			var pointerCaptureLostLoaded = Observable
				.FromEventPattern<PointerEventHandler, RoutedEventArgs>(
					h => ((Slider)AssociatedObject).PointerCaptureLost += h,
					h => ((Slider)AssociatedObject).PointerCaptureLost -= h,
					DispatcherScheduler)
				.SelectUnit();

			// Pressing, or entering or moving the pointer while in contact, marks the slider as being slid; the flag
			// stays true until a release or capture loss arrives.
			Observable
				.Merge(pointerEnteredLoaded, pointerPressedLoaded, pointerMovedLoaded)
				.Subscribe(
					eventArgs => (AssociatedObject as Slider).Maybe(slider => { IsManuallySliding = true; }),
					e => this.Log().Error("An error occurred in SliderBehavior Pointer Pressed subscription.", e))
				.DisposeWith(disposables);

			// Either event clears the flag, whichever arrives first; a second one only sets false
			// again.
			Observable
				.Merge(pointerReleasedLoaded, pointerCaptureLostLoaded)
				.Subscribe(
					eventArgs => (AssociatedObject as Slider).Maybe(slider => { IsManuallySliding = false; }),
					e => this.Log().Error("An error occurred in SliderBehavior Pointer Released subscription.", e))
				.DisposeWith(disposables);

			return disposables;
		}
	}
}
