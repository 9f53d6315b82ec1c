/*
 * Reads screen settings declared as attached properties on a screen's elements into a
 * ScreenPropertyValues object. It also applies such an object to the status bar and the window
 * bounds mode on the dispatcher. The last applied object is kept in a static field under a lock,
 * so GetCurrentValues can copy it from any thread; before the first update that field holds the
 * defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Views.Behaviors;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Color = Windows.UI.Color;

namespace velneNex.Umbrella.Views.Contracts
{
	/// <summary>
	/// Screen properties (status bar, rendering surface, supported orientations) that a screen
	/// declares with attached properties on its root element. The properties of the screen shown
	/// are applied to the window with <see cref="UpdateCurrent"/>, which also keeps them as the
	/// current ones.
	/// </summary>
	public static class ScreenProperties
	{
		private static readonly object _currentGate = new object();
		/// <summary>
		/// Starts with a visible status bar, the default surface and no orientations.
		/// </summary>
		private static ScreenPropertyValues _current = CreateDefaults<ScreenPropertyValues>();

		#region Attached properties

		/// <summary>
		/// Each registered default matches the default passed to Read, so an element that declares
		/// nothing reads the same values either way.
		/// </summary>
		public static readonly DependencyProperty StatusBarForegroundColorProperty =
			DependencyProperty.RegisterAttached("StatusBarForegroundColor", typeof(Color), typeof(ScreenProperties), new PropertyMetadata(default(Color)));

		public static Color GetStatusBarForegroundColor(DependencyObject element) => (Color)element.GetValue(StatusBarForegroundColorProperty);

		public static void SetStatusBarForegroundColor(DependencyObject element, Color value) => element.SetValue(StatusBarForegroundColorProperty, value);

		public static readonly DependencyProperty StatusBarBackgroundColorProperty =
			DependencyProperty.RegisterAttached("StatusBarBackgroundColor", typeof(Color), typeof(ScreenProperties), new PropertyMetadata(default(Color)));

		public static Color GetStatusBarBackgroundColor(DependencyObject element) => (Color)element.GetValue(StatusBarBackgroundColorProperty);

		public static void SetStatusBarBackgroundColor(DependencyObject element, Color value) => element.SetValue(StatusBarBackgroundColorProperty, value);

		/// <summary>
		/// Opacity defaults to 0, so a screen that sets a background colour but no opacity gets a
		/// fully transparent status bar background.
		/// </summary>
		public static readonly DependencyProperty StatusBarBackgroundOpacityProperty =
			DependencyProperty.RegisterAttached("StatusBarBackgroundOpacity", typeof(double), typeof(ScreenProperties), new PropertyMetadata(0d));

		public static double GetStatusBarBackgroundOpacity(DependencyObject element) => (double)element.GetValue(StatusBarBackgroundOpacityProperty);

		public static void SetStatusBarBackgroundOpacity(DependencyObject element, double value) => element.SetValue(StatusBarBackgroundOpacityProperty, value);

		public static readonly DependencyProperty StatusBarVisibilityProperty =
			DependencyProperty.RegisterAttached("StatusBarVisibility", typeof(Visibility), typeof(ScreenProperties), new PropertyMetadata(Visibility.Visible));

		public static Visibility GetStatusBarVisibility(DependencyObject element) => (Visibility)element.GetValue(StatusBarVisibilityProperty);

		public static void SetStatusBarVisibility(DependencyObject element, Visibility value) => element.SetValue(StatusBarVisibilityProperty, value);

		public static readonly DependencyProperty RenderingSurfaceProperty =
			DependencyProperty.RegisterAttached("RenderingSurface", typeof(RenderingSurface), typeof(ScreenProperties), new PropertyMetadata(RenderingSurface.Default));

		public static RenderingSurface GetRenderingSurface(DependencyObject element) => (RenderingSurface)element.GetValue(RenderingSurfaceProperty);

		public static void SetRenderingSurface(DependencyObject element, RenderingSurface value) => element.SetValue(RenderingSurfaceProperty, value);

		public static readonly DependencyProperty SupportedOrientationsProperty =
			DependencyProperty.RegisterAttached("SupportedOrientations", typeof(ScreenOrientation), typeof(ScreenProperties), new PropertyMetadata(ScreenOrientation.None));

		public static ScreenOrientation GetSupportedOrientations(DependencyObject element) => (ScreenOrientation)element.GetValue(SupportedOrientationsProperty);

		public static void SetSupportedOrientations(DependencyObject element, ScreenOrientation value) => element.SetValue(SupportedOrientationsProperty, value);

		#endregion

		/// <summary>
		/// The values declared by an element (the defaults for those it does not declare).
		/// </summary>
		public static T GetAttachedValues<T>(FrameworkElement element)
			where T : ScreenPropertyValues, new()
		{
			return GetAttachedValues<T>(new[] { element });
		}

		/// <summary>
		/// The values declared by the elements of the screen, the first one (the top-most) first:
		/// each value comes from the first element that declares it, or is the default.
		/// </summary>
		public static T GetAttachedValues<T>(IList<FrameworkElement> elements)
			where T : ScreenPropertyValues, new()
		{
			var declaring = (elements ?? new FrameworkElement[0]).Where(element => element != null).ToArray();

			return new T
			{
				StatusBarForegroundColor = Read(declaring, StatusBarForegroundColorProperty, default(Color)),
				StatusBarBackgroundColor = Read(declaring, StatusBarBackgroundColorProperty, default(Color)),
				StatusBarBackgroundOpacity = Read(declaring, StatusBarBackgroundOpacityProperty, 0d),
				StatusBarVisibility = Read(declaring, StatusBarVisibilityProperty, Visibility.Visible),
				RenderingSurface = Read(declaring, RenderingSurfaceProperty, RenderingSurface.Default),
				SupportedOrientations = Read(declaring, SupportedOrientationsProperty, ScreenOrientation.None),
			};
		}

		/// <summary>
		/// A copy of the values applied last.
		/// </summary>
		public static T GetCurrentValues<T>()
			where T : ScreenPropertyValues, new()
		{
			ScreenPropertyValues current;
			lock (_currentGate)
			{
				// Only the reference is taken under the lock. The copy below reads the very object
				// UpdateCurrent stored, which its caller still holds, so later changes the caller
				// makes to that object show up here.
				current = _current;
			}

			return new T
			{
				StatusBarForegroundColor = current.StatusBarForegroundColor,
				StatusBarBackgroundColor = current.StatusBarBackgroundColor,
				StatusBarBackgroundOpacity = current.StatusBarBackgroundOpacity,
				StatusBarVisibility = current.StatusBarVisibility,
				RenderingSurface = current.RenderingSurface,
				SupportedOrientations = current.SupportedOrientations,
			};
		}

		/// <summary>
		/// Applies the values to the window, on its dispatcher, and keeps them as the current ones.
		/// </summary>
		public static async Task UpdateCurrent(CancellationToken ct, ScreenPropertyValues values, IScheduler dispatcher)
		{
			if (values == null) throw new ArgumentNullException(nameof(values));

			// The result is the Apply task itself, because Apply is async and must be awaited once
			// it has started on the dispatcher. Continuations run asynchronously, so the awaiter
			// does not resume inside the dispatcher callback.
			var applied = new TaskCompletionSource<Task>(TaskCreationOptions.RunContinuationsAsynchronously);
			// Cancellation stops only the wait. Apply, once scheduled, still runs, but the current
			// values are not updated, because the await throws first.
			using (ct.Register(() => applied.TrySetCanceled()))
			{
				dispatcher.Schedule(() =>
				{
					try
					{
						applied.TrySetResult(Apply(values));
					}
					catch (Exception e)
					{
						applied.TrySetException(e);
					}
				});

				// The outer await gets the Apply task from the dispatcher; the inner await waits
				// for that task and rethrows any error from it.
				await await applied.Task;
			}

			// Stored only after Apply has finished without error, so GetCurrentValues never
			// reports values whose application failed.
			lock (_currentGate)
			{
				_current = values;
			}
		}

		private static async Task Apply(ScreenPropertyValues values)
		{
			// Runs on the dispatcher thread, where GetForCurrentView finds the view of that
			// window.
			var statusBar = StatusBar.GetForCurrentView();
			statusBar.ForegroundColor = values.StatusBarForegroundColor;
			statusBar.BackgroundColor = values.StatusBarBackgroundColor;
			statusBar.BackgroundOpacity = values.StatusBarBackgroundOpacity;

			// Any visibility other than Visible hides the status bar.
			if (values.StatusBarVisibility == Visibility.Visible)
			{
				await statusBar.ShowAsync();
			}
			else
			{
				await statusBar.HideAsync();
			}

			// FullWindow uses the core window's bounds, so content can extend under the system
			// chrome; any other surface keeps layout within the visible bounds.
			ApplicationView.GetForCurrentView().SetDesiredBoundsMode(
				values.RenderingSurface == RenderingSurface.FullWindow
					? ApplicationViewBoundsMode.UseCoreWindow
					: ApplicationViewBoundsMode.UseVisible);
		}

		private static T Read<T>(IEnumerable<FrameworkElement> elements, DependencyProperty property, T defaultValue)
		{
			// For example, with elements [page, frame] where only frame sets opacity 0.5, the
			// result is 0.5; if page also sets 0.8, page wins.
			foreach (var element in elements)
			{
				// Only values set locally on the element count, not style or inherited ones. A
				// local value that is not a T is skipped, and the search goes on to the next
				// element.
				var value = element.ReadLocalValue(property);
				if (value != DependencyProperty.UnsetValue && value is T)
				{
					return (T)value;
				}
			}

			return defaultValue;
		}

		/// <summary>
		/// Used only to build the initial current values.
		/// </summary>
		private static T CreateDefaults<T>()
			where T : ScreenPropertyValues, new()
		{
			return new T
			{
				StatusBarVisibility = Visibility.Visible,
				RenderingSurface = RenderingSurface.Default,
				SupportedOrientations = ScreenOrientation.None,
			};
		}
	}
}
