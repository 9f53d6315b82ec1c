using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using Windows.UI.Xaml.Controls.Primitives;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Views.Extensions;
using Popup = Windows.UI.Xaml.Controls.Primitives.Popup;

namespace velneNex.Umbrella.Views.Messaging.DisplayStrategies
{
	/// <summary>
	/// Popup DisplayStrategy.
	/// </summary>
	public class PopupDisplayStrategy : IAsyncMessaginServiceDisplayStrategy
	{
		/// <summary>
		/// Specifies the different display modes for the control.
		/// </summary>
		public enum DisplayMode
		{
			Visible,
			Hidden,
			Closed
		}

		private readonly IPopupManager _popupManager;
		private readonly IAsyncValue<Popup> _popupProvider;
		private readonly IScheduler _backgroundScheduler;

		private Popup _popup;
		/// <summary>
		/// Set while hidden so the close caused by hiding does not end the wait in
		/// ShowAndWaitForExit.
		/// </summary>
		private bool _isHidden;
		private DisplayMode _mode;

		/// <summary>
		/// Creates an instance of the PopupDisplayStrategy class.
		/// </summary>
		/// <param name="popupManager"></param>
		/// <param name="popupProvider"></param>
		/// <param name="backgroundScheduler"></param>
		public PopupDisplayStrategy(IPopupManager popupManager, IAsyncValue<Popup> popupProvider, IScheduler backgroundScheduler)
		{
			_popupManager = popupManager;
			_popupProvider = popupProvider;
			_backgroundScheduler = backgroundScheduler;
		}

		/// <summary>
		/// Open the Popup and wait for an exit condition.
		/// </summary>
		/// <returns></returns>
		public IAsyncValue<Unit> ShowAndWaitForExit()
		{
			// A strategy instance shows its popup once only; a second call fails on the background
			// scheduler.
			if (_popup != null)
			{
				return AsyncValueExtensions.AsAsyncValue(Observable.Throw<Unit>(new InvalidOperationException("Cannot open popup twice."), _backgroundScheduler));
			}

			// The popup is stored before the manager opens it, since setting Mode to Visible needs
			// it.
			return AsyncValueExtensions.AsAsyncValue(_popupProvider
					.Do(p => _popup = p)
					.SelectMany(p => _popupManager.Open(this).Select(_ => p))
					.SelectMany(p => p.ObserveClosed(FrameworkElementExtensions.UiEventSubscriptionsOptions.DispatcherOnly).Where(_ => !_isHidden).Take(1, _backgroundScheduler))
					.Finally(() => _popupManager.Close(this).Subscribe(_ => { }, e => this.Log().Error("Failed to close popup.", e))));
		}

		/// <summary>
		/// Control the display mode of the popup.
		/// </summary>
		/// <exception cref="InvalidOperationException">If you try to call Show before ShowAndWaitForExit without waiting for completion.</exception>
		/// <exception cref="ArgumentOutOfRangeException">If the DisplayMode is none of the possible choices.</exception>
		public DisplayMode Mode
		{
			get
			{
				return _mode;
			}

			set
			{
				// The mode is stored before validation, so a failed set still changes the value
				// returned by the getter.
				_mode = value;
				switch (value)
				{
					case DisplayMode.Visible:
						if (_popup == null)
						{
							throw new InvalidOperationException("You must use ShowAndWaitForExit");
						}

						_popup.IsOpen = true;
						_isHidden = false;
						break;
					case DisplayMode.Hidden:
						_isHidden = true;
						// Needs the popup to exist; unlike Closed, there is no null check here.
						_popup.IsOpen = false;
						break;

					case DisplayMode.Closed:
						_isHidden = false;
						// Closed may be set before any popup was provided, so the null case is
						// tolerated.
						_popup.Maybe(p => p.IsOpen = false);
						break;

					default:
						throw new ArgumentOutOfRangeException("value");
				}
			}
		}
	}
}
