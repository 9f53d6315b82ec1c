/*
 * Pairs a DataTemplate with a test of whether a given element qualifies for it.
 */
namespace velneNex.Umbrella.Views.Controls.AutoTemplateSelector
{
	using Windows.UI.Xaml;

	public interface ITemplateSelector
	{
		bool IsValid(FrameworkElement element);

		DataTemplate Template { get; set; }
	}
}
