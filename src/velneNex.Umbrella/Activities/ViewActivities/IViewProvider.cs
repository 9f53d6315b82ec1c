/*
 * Gets a view element for given layout infos and window id, and releases it afterwards.
 */
using System;
using Windows.UI.Xaml;

namespace velneNex.Umbrella.Activities.ViewActivities
{
	public interface IViewProvider : IDisposable
	{
		FrameworkElement Get(LayoutViewInfos infos, int windowId);

		void Release(LayoutViewInfos infos, int windowId, FrameworkElement view);
	}
}
