using CommonServiceLocator;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;

namespace velneNex.Umbrella.Views.Extensions
{
	/// <summary>
	/// Finds the services of an element: those of the nearest data context (the element's or a
	/// parent's) that has a service locator, else the application's.
	/// </summary>
	public static class ServiceLocatorExtensions
	{
		/// <param name="element">The element to start from.</param>
		/// <param name="searchVisualTree">Whether the parents are the visual ones rather than the logical ones.</param>
		public static IServiceLocator FindServiceLocator(this FrameworkElement element, bool searchVisualTree = false)
		{
			DependencyObject current = element;
			while (current != null)
			{
				var provider = (current as FrameworkElement)?.DataContext as IServiceLocatorProvider;
				if (provider?.ServiceLocator != null)
				{
					return provider.ServiceLocator;
				}

				current = !searchVisualTree && current is FrameworkElement frameworkElement && frameworkElement.Parent != null
					? frameworkElement.Parent
					: VisualTreeHelper.GetParent(current);
			}

			return ServiceLocator.IsLocationProviderSet ? ServiceLocator.Current : null;
		}
	}
}
