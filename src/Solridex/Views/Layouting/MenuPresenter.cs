using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Layouting
{
	/// <summary>
	/// Host of the pages shown with the menu: the pages are stacked in <see cref="Child"/>. Its
	/// DataContext is the MenuPresenterViewModel, bound when the presenter creates it
	/// (Views/Activities/Layouts.cs).
	/// </summary>
	public sealed class MenuPresenter : UserControl
	{
		public MenuPresenter()
		{
			Child = new Grid();
			Content = Child;
		}

		/// <summary>
		/// The panel that holds the pages; it is also what the page animations move.
		/// </summary>
		public Grid Child { get; }
	}
}
