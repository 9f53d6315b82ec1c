/*
 * A disposable adapter over a control that exposes its element, observes its child elements,
 * active child and animation state, and shows or hides a child by name.
 */
using System;
using Windows.UI.Xaml;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Threading;

namespace velneNex.Umbrella.Presentation.Light
{
	public interface ISingleActiveViewMultiViewControlAdapter : IDisposable
	{
		FrameworkElement View { get; }

		IObservable<FrameworkElement[]> ObserveChildViews();

		IObservable<FrameworkElement> ObserveActiveChildView();

		IObservable<bool> ObserveIsAnimating();

		void SetChildViewVisibility(string viewName, bool visible);
	}
}
