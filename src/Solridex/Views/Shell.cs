using System;
using System.Threading;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using Windows.ApplicationModel.Activation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Solridex.Views
{
	/// <summary>
	/// Root of the window: the activities' presenters are placed in <see cref="NavigationFrame"/>
	/// and the message popups over it, in <see cref="PopupFrame"/>. Its DataContext is the
	/// ShellViewModel (Module.ConfigureShell).
	/// </summary>
	public sealed class Shell : UserControl
	{
		private readonly ActionAsync _onShellDisplayed;
		private bool _isDisplayed;

		/// <param name="splash">The splash screen of the launch (none for a secondary view).</param>
		/// <param name="onShellDisplayed">Run once, when the shell is first shown in its window.</param>
		/// <param name="isResuming">Whether the launch resumes the app rather than starting it.</param>
		public Shell(SplashScreen splash, ActionAsync onShellDisplayed, bool isResuming)
		{
			SplashScreen = splash;
			IsResuming = isResuming;
			_onShellDisplayed = onShellDisplayed;

			var navigationFrame = new Grid { Name = "NavigationFrame" };
			var popupFrame = new ContentControl
			{
				Name = "PopupFrame",
				HorizontalContentAlignment = HorizontalAlignment.Stretch,
				VerticalContentAlignment = VerticalAlignment.Stretch
			};

			var root = new Grid();
			root.Children.Add(navigationFrame);
			root.Children.Add(popupFrame);

			NavigationFrame = navigationFrame;
			PopupFrame = popupFrame;
			Content = root;

			Loaded += OnLoaded;
		}

		/// <summary>
		/// The panel the activities' presenters are shown in.
		/// </summary>
		public Panel NavigationFrame { get; }

		/// <summary>
		/// The control over the pages that hosts the message popups.
		/// </summary>
		public Control PopupFrame { get; }

		public SplashScreen SplashScreen { get; }

		public bool IsResuming { get; }

		private async void OnLoaded(object sender, RoutedEventArgs e)
		{
			if (_isDisplayed)
			{
				return;
			}

			_isDisplayed = true;

			try
			{
				if (_onShellDisplayed != null)
				{
					await _onShellDisplayed(CancellationToken.None);
				}
			}
			catch (Exception ex)
			{
				this.Log().Error("The shell displayed callback failed.", ex);
			}
		}
	}
}
