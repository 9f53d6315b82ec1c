using System;
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Linq;
using velneNex.Umbrella.Views.Behaviors;
using velneNex.Umbrella.Views.Extensions;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using velneNex.Umbrella.Extensions;

namespace ApplicationFramework.Behaviors
{
	/// <summary>
	/// Behavior that brings into the view the control on which it is attached to when it's focused.
	/// </summary>
	public class BringIntoViewOnFocusBehavior : BehaviorBase<FrameworkElement>
	{
		protected override IDisposable Attach()
		{
			// On each GotFocus the nearest ScrollViewer ancestor scrolls the element into view; if
			// there is no such ancestor, nothing happens.
			return Observable.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(h => AssociatedObject.GotFocus += h, h => AssociatedObject.GotFocus -= h, base.DispatcherScheduler)
				.Subscribe(
					eventArgs => AssociatedObject.FindFirstParent<ScrollViewer>(true).Maybe(scrollViewer => scrollViewer.ScrollIntoView(AssociatedObject)),
					e => this.Log().Error("An error occurred in BringIntoViewOnFocusBehavior Click subscription.", e));
		}
	}
}
