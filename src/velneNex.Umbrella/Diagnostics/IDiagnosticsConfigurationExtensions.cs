/*
 * Registers a VisualTreeLeakUtilitiesExtension on a diagnostics configuration's extension
 * collection. The extension is built from the shell element, the navigation frame panel and the
 * navigation controller, and the method is generic over the application's page type.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using velneNex.Umbrella.Extensibility;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Navigation;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using velneNex.Umbrella.Presentation.Light;

namespace velneNex.Umbrella.Diagnostics
{
	public static class IDiagnosticsConfigurationExtensions
	{
		public static void EnableVisualTreeLeakUtilities<TApplicationPages>(this IDiagnosticsConfiguration diagnosticsConfiguration, INavigationController<TApplicationPages> navigationController, UIElement shell, Panel navigationFrame)
		{
			// The extension is passed as a factory lambda, so it is constructed only if
			// FindOrCreateExtension invokes it. The constructor takes the frame before the
			// controller, an order that differs from this method's parameters.
			diagnosticsConfiguration.Extensions.FindOrCreateExtension(() => new VisualTreeLeakUtilitiesExtension<TApplicationPages>(shell, navigationFrame, navigationController));
		}
	}
}
