/*
 * Callback for FrameworkElement types that are told about changes to their own data context.
 */
namespace velneNex.Umbrella.Views
{
	using Windows.UI.Xaml;

	public interface IDataContextChanged<T>
		where T : FrameworkElement
	{
		void OnDataContextChanged(T sender, DataContextChangedEventArgs e);
	}
}
