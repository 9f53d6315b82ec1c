/*
 * Puts the indicator in its Active visual state only while it is actually on screen. IsActive
 * changes, the Loaded and Unloaded events and template application all call Update. Update starts
 * a once-per-second visibility poll when the control is loaded, active, has a window root and has
 * ancestors, and disposes the poll otherwise. Each poll checks the ancestors' visibility and
 * opacity and whether the control's bounds fall inside the window root. Changed results go to the
 * read-only IsRunning, whose callback switches the visual state and raises IsRunningChanged, and
 * disposing the poll sets IsRunning back to false.
 */
using System;
using System.Linq;
using Windows.Foundation;
using Windows.UI.Core;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Shapes;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Presentation;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Views.Behaviors;
using velneNex.Umbrella.Views.Extensions;
using velneNex.Umbrella.Views.Panels;
using System.Reactive.Disposables;
using Windows.UI.Xaml.Hosting;
using Windows.UI.Core.AnimationMetrics;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;

namespace velneNex.Umbrella.Views.Controls
{
	[TemplateVisualState(GroupName = _activeStatesGroupName, Name = _inactiveStateName)]
	[TemplateVisualState(GroupName = _activeStatesGroupName, Name = _activeStateName)]
	public class LoadingIndicator : Control
	{
		private const string _activeStatesGroupName = "ActiveStates";
		private const string _inactiveStateName = "Inactive";
		private const string _activeStateName = "Active";
		
		/// <summary>
		/// Holds the running poll, or null when it is stopped; assigning null disposes it.
		/// </summary>
		private readonly SerialDisposable _isRunningUpdateProcess;

		public static readonly DependencyProperty IsActiveProperty =
			DependencyProperty.Register("IsActive", typeof (bool), typeof (LoadingIndicator),
				new PropertyMetadata(false, OnIsActiveChanged));


		public bool IsActive
		{
			get { return (bool) GetValue(IsActiveProperty); }
			set { SetValue(IsActiveProperty, value); }
		}

		static void OnIsActiveChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
		{
			((LoadingIndicator) d).Update();
		}


		public static readonly DependencyProperty IsRunningProperty =
			DependencyProperty.Register("IsRunning", typeof (bool), typeof (LoadingIndicator),
				new PropertyMetadata(false, IsRunningPropertyChanged));

		public bool IsRunning
		{
			get { return (bool) GetValue(IsRunningProperty); }
			private set { SetValue(IsRunningProperty, value); }
		}

		static void IsRunningPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((LoadingIndicator) d).OnIsRunningChanged((bool) e.NewValue);
		}

		public event EventHandler<IndicatorRunningEventArgs> IsRunningChanged;
		
		/// <summary>
		/// Tracks Loaded and Unloaded, since the poll should run only while the control is in the
		/// tree.
		/// </summary>
		bool _isLoaded = false;
		
		public LoadingIndicator()
		{
			_isRunningUpdateProcess = new SerialDisposable();
			Loaded += O_Loaded;
			Unloaded += O_Unloaded;
		}

		private void O_Loaded(object snd, RoutedEventArgs e)
		{
			_isLoaded = true;
			Update();
		}

		private void O_Unloaded(object snd, RoutedEventArgs e)
		{
			_isLoaded = false;
			Update();
		}

		protected override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			ActiveLoadingIndicatorBehavior.SetActiveStates(this, new AsyncValueDataStateCollection {AsyncValueDataState.Loading});

			Update();
		}

		/// <summary>
		/// Window.Current.Content may be null, in which case Update treats the indicator as
		/// inactive.
		/// </summary>
		private FrameworkElement GetVisualRoot()
		{
			return Window.Current.Content as FrameworkElement;
		}

		private void Update()
		{
			FrameworkElement root = null;
			UIElement[] visualTree = null;
			
			// The short-circuit assigns root and visualTree only when the earlier conditions hold,
			// and the ancestor array must have at least one element.
			var shouldBeActive = _isLoaded
				&& IsActive
				&& (root = GetVisualRoot()) != null
				&& (visualTree = this.GetParentHierarchy().OfType<UIElement>().ToArray()).Any();
			
			// An existing poll is kept rather than restarted, so repeated Update calls while
			// active keep the ancestor snapshot taken when it started.
			if (shouldBeActive
				&& _isRunningUpdateProcess.Disposable == null)
			{
				_isRunningUpdateProcess.Disposable = LaunchIsRunningUpdateProcess(root, visualTree);
			}
			else if (!shouldBeActive)
			{
				_isRunningUpdateProcess.Disposable = null;
			}
		}

		IDisposable LaunchIsRunningUpdateProcess(FrameworkElement root, UIElement[] visualTree)
		{
			// The interval runs on the current dispatcher scheduler, so layout values can be read
			// in each check, and StartWith makes the first check immediate.
			return
				System.Reactive.Linq.Observable.Interval(TimeSpan.FromMilliseconds(1000), CoreDispatcherScheduler.Current)
					.StartWith(0) // Start immediately
					.Finally(() =>
					{
						// Reset to false when stopping the update
						IsRunning = false;
					})
					.Select(_ =>
					{
						// Uses the ancestor snapshot: any collapsed or fully transparent ancestor
						// counts as not visible.
						if (visualTree.None(e => e.Visibility != Visibility.Visible || e.Opacity == 0))
						{
							var visibleRect = TransformToVisual(root).TransformBounds(new Rect(0, 0, ActualWidth, ActualHeight));

							// Example: with a root of 800×600, bounds at x=790 with width 50 still
							// count as visible; bounds at x=-60 with width 50 have Right -10 and
							// do not.
							return visibleRect.Width > 0
								&& visibleRect.Height > 0
								&& visibleRect.Right > 0
								&& visibleRect.Bottom > 0
								&& visibleRect.Left < root.ActualWidth
								&& visibleRect.Top < root.ActualHeight;
						}
						
						return false;
					})
					.DistinctUntilChanged()
					.Subscribe(isVisible =>
					{
						// Only changed values arrive here, so IsRunning callbacks fire on
						// transitions only.
						IsRunning = isVisible;
					},
					e =>
					{
						// An error ends the stream after logging, and the Finally step sets
						// IsRunning to false.
						this.Log().Error("Auto disable", e);
					});
		}

		/// <summary>
		/// Virtual so subclasses can extend it; the parameter carries the new IsRunning value.
		/// </summary>
		protected virtual void OnIsRunningChanged(bool isActive)
		{
			VisualStateManager.GoToState(this,
				isActive ? _activeStateName : _inactiveStateName, true);

			var handler = IsRunningChanged;
			if (handler != null) handler(this, new IndicatorRunningEventArgs(isActive));
		}
	}

	/// <summary>
	/// Carries the new IsRunning value to IsRunningChanged handlers.
	/// </summary>
	public class IndicatorRunningEventArgs : EventArgs
	{
		public bool IsRunning { get; private set; }

		public IndicatorRunningEventArgs(bool isRunning)
		{
			IsRunning = isRunning;
		}
	}
}
