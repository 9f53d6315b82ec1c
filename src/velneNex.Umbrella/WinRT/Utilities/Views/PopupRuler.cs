using System;
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using velneNex.Umbrella.Services.Contract.Settings;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Logging;
using Windows.UI;
#if WINDOWS_PHONE_APP
using Windows.UI.Core;
using Windows.UI.Input;
using Windows.ApplicationModel.DataTransfer;
#endif
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;

namespace velneNex.Umbrella.WinRT.Utilities.Views
{
	public class PopupRuler
	{
		/// <summary>The log for the current class.</summary>
		private static readonly ILog _log = LogManager.GetLogger(typeof(PopupRuler));

		private const string MY_KEY = "PopupRuler_KEY";

		private readonly Popup myPopup;
		private readonly Border ruler;
		private readonly ContentControl controler;
		private int magnitude = 10;
		private bool textIsShown = true;
		private readonly ISettingsService<string> _settings;

		[Obsolete("Specify dispatcher scheduler insteed of ISchedulers")]
		public PopupRuler(ISettingsService<string> settings, ISchedulers schedulers) : this(settings, schedulers.Dispatcher)
		{
		}

		[Obsolete("Specify dispatcher scheduler insteed of ISchedulers")]
		public PopupRuler(Color background, Color foreground, Color border, ISettingsService<string> settings, ISchedulers schedulers) : this(background, foreground, border, settings, schedulers.Dispatcher)
		{
		}

		public PopupRuler(ISettingsService<string> settings, IScheduler dispatcher) : this(Colors.Magenta, Colors.Black, Colors.DarkMagenta, settings, dispatcher)
		{
		}

		[SuppressMessage("velnenex.Usage", "NV0006:DisposeRxSubscriptions", Justification = "Fire and forget")]
		public PopupRuler(Color background, Color foreground, Color border, ISettingsService<string> settings, IScheduler dispatcher)
		{
			_settings = settings;

			ruler = new Border()
			{
				Background = new SolidColorBrush(background),
				Width = 300,
				Height = 300,
				BorderBrush = new SolidColorBrush(border),
				BorderThickness = new Thickness(1),
				Child = new TextBlock()
				{
					Foreground = new SolidColorBrush(foreground),
					FontSize = 20,
				}
			};

			_settings
				.GetValue<PopupRulerPosition>(MY_KEY)
				.Where(x => x != null)
				.ObserveOn(dispatcher)
				.Subscribe(data =>
				{
					ruler.Height = data.Height;
					ruler.Width = data.Width;
					ruler.Margin = new Thickness(data.LeftMargin, data.TopMargin, 0, 0);
				},
				e => _log.Error(e));

			controler = new ContentControl()
			{
				Content = ruler,
			}

			;
			ResetTextBox();

			myPopup = new Popup();
			myPopup.Child = controler;

			controler.KeyDown += OnKeyDown;
			controler.KeyUp += OnKeyUp;
			controler.PointerPressed += OnPointerPressed;
		}

		private void OnPointerPressed(object sender, PointerRoutedEventArgs e)
		{
			controler.Focus(FocusState.Programmatic);
		}

		public bool IsOpen
		{
			get
			{ return myPopup.IsOpen; }
			set
			{
				myPopup.IsOpen = value;
			}
		}

		private void ResetTextBox()
		{
			if (!textIsShown)
			{
				((TextBlock)ruler.Child).Text = "";
				ruler.Background.Opacity = 0.3;
			}
			else
			{
				ruler.Background.Opacity = 1;
				((TextBlock)ruler.Child).Text =
					ruler.Width + "x" + ruler.Height + " (width x Height)\n"
					+ ruler.Margin.Left + "x" + ruler.Margin.Top + " (margin.Left x margin.right)"
					+ "\n\nControls" +
					"\nPosition: UP DOWN LEFT RIGHT \n (hold SHIFT/CTRL for 1/40 pixel)" +
					"\nSize: W A S D \n(hold SHIFT/CTRL for 1/40 pixel)" +
					 "\nX to close" +
					"\nH to hide/show text" +
					"\nP to save";
			}
		}

		[SuppressMessage("velnenex.Usage", "NV0006:DisposeRxSubscriptions", Justification = "Fire and forget here")]
		protected void OnKeyUp(object sender, KeyRoutedEventArgs e)
		{
			int xAdd = 0;
			int yAdd = 0;
			switch (e.Key)
			{
				case Windows.System.VirtualKey.Left:
					xAdd = -magnitude;
					break;

				case Windows.System.VirtualKey.Right:
					xAdd = magnitude;
					break;

				case Windows.System.VirtualKey.Up:
					yAdd = -magnitude;
					break;

				case Windows.System.VirtualKey.Down:
					yAdd = magnitude;
					break;

				case Windows.System.VirtualKey.Shift:
					magnitude = 10;
					break;

				case Windows.System.VirtualKey.Control:
					magnitude = 10;
					break;

				case Windows.System.VirtualKey.W:
					ruler.Height = ruler.Height - magnitude;
					break;

				case Windows.System.VirtualKey.A:
					ruler.Width = ruler.Width - magnitude;
					break;

				case Windows.System.VirtualKey.S:
					ruler.Height = ruler.Height + magnitude;
					break;

				case Windows.System.VirtualKey.D:
					ruler.Width = ruler.Width + magnitude;
					break;

				case Windows.System.VirtualKey.X:
					myPopup.IsOpen = false;
					break;

				case Windows.System.VirtualKey.H:
					textIsShown = !textIsShown;
					break;

				case Windows.System.VirtualKey.P:
					_settings.SetValue(MY_KEY, new PopupRulerPosition
					{
						LeftMargin = ruler.Margin.Left,
						TopMargin = ruler.Margin.Top,
						Width = ruler.Width,
						Height = ruler.Height,
					})
						.Subscribe<global::System.Reactive.Unit>(_ => { }, exception => _log.Error(exception))
						;
					break;
			}
			ruler.Margin = new Thickness(ruler.Margin.Left + xAdd, ruler.Margin.Top + yAdd, ruler.Margin.Right, ruler.Margin.Bottom);
			ResetTextBox();
			e.Handled = true;
		}

		protected void OnKeyDown(object sender, KeyRoutedEventArgs e)
		{
			switch (e.Key)
			{
				case Windows.System.VirtualKey.Shift:
					magnitude = 1;
					break;

				case Windows.System.VirtualKey.Control:
					magnitude = 40;
					break;
			}
			e.Handled = true;
		}

		public class PopupRulerPosition
		{
			public double Height;
			public double Width;
			public double LeftMargin;
			public double TopMargin;
		}
	}
}
