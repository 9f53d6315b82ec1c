using System;
using SysReactive = System.Reactive;
using Windows.UI.Xaml;

namespace velneNex.Umbrella.Presentation.Navigation
{
	/// <summary>
	/// Presents the pages of the navigation
	/// </summary>
	public interface INavigationPresenter
	{
		/// <summary>
		/// Stacks a page
		/// </summary>
		IAsyncValue<SysReactive.Unit> StackPage(FrameworkElement page, Func<FrameworkElement[]> getWholeStack);

		/// <summary>
		/// Removes a page
		/// </summary>
		IAsyncValue<SysReactive.Unit> RemovePage(FrameworkElement page, Func<FrameworkElement[]> getWholeStack);
	}
}
