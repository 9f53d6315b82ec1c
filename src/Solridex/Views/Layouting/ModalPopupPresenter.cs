using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Layouting
{
	/// <summary>
	/// Host of the modal popups: the popup pages are stacked in <see cref="Host"/>, inside
	/// <see cref="HostRoot"/>, which the modal animations fade in and out
	/// (Views/Activities/Animations.cs). Its DataContext is the ModalPopupPresenterViewModel.
	/// </summary>
	public sealed class ModalPopupPresenter : UserControl
	{
		public ModalPopupPresenter()
		{
			var host = new Grid();
			var hostRoot = new Grid();
			hostRoot.Children.Add(host);

			Host = host;
			HostRoot = hostRoot;
			Content = hostRoot;
		}

		public Panel Host { get; }

		public FrameworkElement HostRoot { get; }
	}
}
