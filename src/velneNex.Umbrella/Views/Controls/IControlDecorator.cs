/*
 * Takes a FrameworkElement and returns the element to use in its place.
 */
namespace velneNex.Umbrella.Views.Controls
{
	using Windows.UI.Xaml;

	public interface IControlDecorator
	{
		FrameworkElement Decorate(FrameworkElement element);
	}
}
