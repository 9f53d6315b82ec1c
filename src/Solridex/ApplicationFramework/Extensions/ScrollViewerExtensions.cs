using System;
using System.Reactive;
using velneNex.Umbrella.Views.Extensions;
using Windows.UI.Xaml.Controls;

namespace ApplicationFramework.Extensions
{
	public static class ScrollViewerExtensions
	{
		/// <summary>
		/// Sends each change of the view (offsets or zoom) of the scroll viewer, the intermediate
		/// ones of a scroll included, as the <paramref name="options"/> tell.
		/// </summary>
		public static IObservable<EventPattern<ScrollViewerViewChangedEventArgs>> ObserveViewChanged(this ScrollViewer scrollViewer, ControlOptions.Events options)
		{
			// ControlOptions.Events.None is the only option: the events as the scroll viewer raises them.
			return velneNex.Umbrella.Views.Extensions.FrameworkElementExtensions.FromEventPattern<EventHandler<ScrollViewerViewChangedEventArgs>, ScrollViewerViewChangedEventArgs>(
				h => scrollViewer.ViewChanged += h,
				h => scrollViewer.ViewChanged -= h,
				scrollViewer);
		}
	}
}
