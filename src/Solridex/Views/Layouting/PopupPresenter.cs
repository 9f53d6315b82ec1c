using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Layouting
{
	/// <summary>
	/// Host of the light popups (the quick search): the popup pages are stacked in <see cref="Host"/>.
	/// </summary>
	public sealed class PopupPresenter : UserControl
	{
		public PopupPresenter()
		{
			Host = new Grid();
			Content = Host;
		}

		public Panel Host { get; }
	}
}
