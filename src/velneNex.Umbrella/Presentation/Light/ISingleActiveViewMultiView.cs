/*
 * A multi-view with one active child that can observe the active view and whether it is animating.
 */
using System;
using Windows.UI.Xaml;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Threading;

namespace velneNex.Umbrella.Presentation.Light
{
	public interface ISingleActiveViewMultiView : IMultiView, IView
	{
		IObservable<ViewContext> ObserveActiveView();

		IObservable<bool> ObserveIsAnimating();
	}
}
