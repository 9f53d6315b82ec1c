/*
 * Attached HasMenu flag for pages, default false, read and written only through accessors typed to
 * Page.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace ApplicationFramework.Behaviors
{
	public static class PageProperties
	{
		/// <summary>
		/// There is no change callback, so setting the flag triggers nothing here.
		/// </summary>
		public static readonly DependencyProperty HasMenuProperty =
			DependencyProperty.RegisterAttached("HasMenu", typeof(bool), typeof(PageProperties), new PropertyMetadata(false));

		public static bool GetHasMenu(Page obj)
		{
			return (bool)obj.GetValue(HasMenuProperty);
		}

		public static void SetHasMenu(Page obj, bool value)
		{
			obj.SetValue(HasMenuProperty, value);
		}
	}
}
