using Windows.UI.Core;
using Windows.UI.Xaml;
using System.Reactive.Concurrency;
using velneNex.Umbrella.Extensions;
using System.Reactive.Linq;
using velneNex.Umbrella.Presentation.Extensions;

namespace ApplicationFramework.Views.Behaviors
{
	/// <summary>
	/// Behavior that allows a control's property can be set after the rendering, at next dispatch.
	/// </summary>
	public static class DeferredPropertyBehavior
	{
		public static readonly DependencyProperty StyleProperty = DependencyProperty.RegisterAttached(
				"Style",
				typeof(Style),
				typeof(DeferredPropertyBehavior),
				new PropertyMetadata(null, OnStyleChanged));

		public static Style GetStyle(FrameworkElement obj)
		{
			return (Style)obj.GetValue(StyleProperty);
		}

		public static void SetStyle(FrameworkElement obj, Style value)
		{
			obj.SetValue(StyleProperty, value);
		}

		/// <summary>
		/// Each new value is applied at the next Normal-priority dispatch rather than immediately,
		/// so the Style is set after the current pass.
		/// </summary>
		private static void OnStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as FrameworkElement).Maybe(frameworkElement =>
			{
				var dispatcher = frameworkElement.Dispatcher;
				if (dispatcher == null)
				{
					// This is allowed to support unit tests that specify a null dispatcher.
					return;
				}

				// The captured e.NewValue is applied, so a null value clears the element's Style
				// at that dispatch.
				Scheduler.Schedule(dispatcher.ToScheduler(DispatcherPriority.Normal), () => frameworkElement.Style = (Style)e.NewValue);
			});
		}
	}
}
