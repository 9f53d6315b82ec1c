/*
 * Sizes the associated element so that, while IsEditing is true, its height is the window's
 * visible height minus the height the on-screen keyboard occludes, then scrolls a descendant
 * RichEditBox's selection into view. Each visible-bounds value from the ApplicationView starts a
 * new height stream in GetAndObserveVisibleHeight, which combines the keyboard's occluded height
 * with IsEditing. IsEditing changes reach that stream through the IsEditingChanged event, which
 * the property-changed callback raises. When not editing, the height is NaN, which XAML treats as
 * automatic sizing.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reactive;
using System.Reactive.Linq;
using ApplicationFramework.Extensions;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Views.Behaviors;
using velneNex.Umbrella.Views.Extensions;
using Windows.Foundation;
using Windows.UI.Text;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace ApplicationFramework.Behaviors
{
	/// <summary>
	/// A behavior that provides a way for a control to figure out what height it should size itself to
	/// such that a <see cref="RichEditBox"/> child will sit directly above the on-screen keyboard.
	/// </summary>
	public class EditingControlHeightBehavior : BehaviorBase<FrameworkElement>
	{
		/// <summary>
		/// IsEditing dependency property. 
		/// </summary>
		public static readonly DependencyProperty IsEditingProperty =
			DependencyProperty.Register("IsEditing", typeof(bool), typeof(EditingControlHeightBehavior), new PropertyMetadata(false, OnIsEditingChanged));

		/// <summary>
		/// Gets or sets the value of IsEditingProperty. 
		/// </summary>
		/// <value>
		/// <c>true</c> if IsEditing; otherwise, <c>false</c>. 
		/// </value>
		public bool IsEditing
		{
			get { return (bool)GetValue(IsEditingProperty); }
			set { SetValue(IsEditingProperty, value); }
		}

		/// <summary>
		/// Static callback bridging the dependency property to the instance event, so
		/// GetAndObserveIsEditing can react to changes made by bindings as well as by code.
		/// </summary>
		private static void OnIsEditingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as EditingControlHeightBehavior)?.IsEditingChanged?.Invoke(d, EventArgs.Empty);
		}

		public event EventHandler<EventArgs> IsEditingChanged;

		/// <inheritdoc />
		protected override IDisposable Attach()
		{
			var view = ApplicationView.GetForCurrentView();
			var inputPane = InputPane.GetForCurrentView();
			// Looked up once at attach time; if no RichEditBox exists then, richEditBox stays null
			// and scrolling is skipped.
			var richEditBox = AssociatedObject.FindFirstChild<RichEditBox>(includeAllDescendents: true);

			// Do applies every height, NaN included, so leaving edit mode restores automatic
			// sizing; only real heights pass on to trigger a scroll 100 ms later on the
			// dispatcher.
			return view
				.GetAndObserveVisibleBounds(base.DispatcherScheduler)
				.SelectManyDisposePrevious(bounds => GetAndObserveVisibleHeight(inputPane, bounds))
				.Do(height => AssociatedObject.Height = height)
				.Where(height => !double.IsNaN(height))
				.Delay(TimeSpan.FromMilliseconds(100), base.DispatcherScheduler)
				.Subscribe(
					height => ScrollIntoView(richEditBox),
					error => this.Log().ErrorIfEnabled(() => $"Observing ApplicationView and InputPane for changing item height.", error));
		}

		private IObservable<double> GetAndObserveVisibleHeight(InputPane inputPane, Rect visibleBounds)
		{
			// Example: visible bounds 640 high and a keyboard occluding 300 gives a height of 340;
			// with IsEditing false the result is NaN whatever the keyboard does.
			return Observable.CombineLatest(
				inputPane.GetAndObserveOccludedHeight(base.DispatcherScheduler),
				GetAndObserveIsEditing(),
				(occludedHeight, isEditing) => isEditing
					? visibleBounds.Height - occludedHeight
					: double.NaN);
		}

		private IObservable<bool> GetAndObserveIsEditing()
		{
			// StartWithUnit emits at once so CombineLatest has the current IsEditing before any
			// change event; each value re-reads the property rather than the event.
			return Observable.FromEventPattern<EventArgs>(h => IsEditingChanged += h, h => IsEditingChanged -= h, base.DispatcherScheduler)
				.SelectUnit()
				.StartWithUnit(base.DispatcherScheduler)
				.Select(_ => IsEditing);
		}

		private void ScrollIntoView(RichEditBox richEditBox)
		{
			// Brings the start of the current selection into view without horizontal scrolling.
			richEditBox?.Document.Selection.ScrollIntoView(PointOptions.Start | PointOptions.NoHorizontalScroll);
		}
	}
}
