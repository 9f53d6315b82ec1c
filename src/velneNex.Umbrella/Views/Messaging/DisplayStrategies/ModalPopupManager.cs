using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Views.Messaging.DisplayStrategies
{
	/// <summary>
	/// Base class for a manager for popup controls.
	/// </summary>
	public abstract class ModalPopupManager : IPopupManager
	{
		/// <summary>
		/// The list of popups display by the current window
		/// </summary>
		protected readonly List<PopupDisplayStrategy> Popups = new List<PopupDisplayStrategy>();

		private readonly IScheduler _dispatcher;

		/// <summary>
		/// Creates an instance of the ModalPopupManager
		/// </summary>
		/// <param name="dispatcher"></param>
		protected ModalPopupManager(IScheduler dispatcher)
		{
			_dispatcher = dispatcher;
		}

		/// <summary>
		/// Open a popup
		/// </summary>
		/// <param name="popup"></param>
		/// <returns>An empty Unit.</returns>
		public IAsyncValue<Unit> Open(PopupDisplayStrategy popup)
		{
			// Work runs deferred on the dispatcher scheduler because it changes popup visibility.
			return AsyncValue.DeferredStart(() =>
			{
				lock (Popups)
				{
					// Lock is called on every open, but Unlock only when the last popup closes.
					Lock();
					// Only the newest popup is shown; earlier ones are hidden, not closed, so they
					// can be restored later.
					Popups.ForEach(p => p.Mode = PopupDisplayStrategy.DisplayMode.Hidden);
					Popups.Add(popup);
					popup.Mode = PopupDisplayStrategy.DisplayMode.Visible;
				}

				return Unit.Default;
			}, _dispatcher);
		}

		/// <summary>
		/// Close a Popup
		/// </summary>
		/// <param name="popup"></param>
		/// <returns>An empty Unit.</returns>
		public IAsyncValue<Unit> Close(PopupDisplayStrategy popup)
		{
			return AsyncValue.DeferredStart(() =>
			{
				lock (Popups)
				{
					InnerClose(popup);
				}

				return Unit.Default;
			}, _dispatcher);
		}

		/// <summary>
		/// Closes the currently visible popup.
		/// </summary>
		/// <returns>An empty Unit.</returns>
		public IAsyncValue<Unit> CloseCurrent()
		{
			return AsyncValue.DeferredStart(() =>
			{
				lock (Popups)
				{
					// Throws if no popup is visible, for example when the list is empty.
					InnerClose(Popups.First(p => p.Mode == PopupDisplayStrategy.DisplayMode.Visible));
				}

				return Unit.Default;
			}, _dispatcher);
		}

		/// <summary>
		/// Callers must hold the lock on Popups.
		/// </summary>
		private void InnerClose(PopupDisplayStrategy popup)
		{
			popup.Mode = PopupDisplayStrategy.DisplayMode.Closed;
			Popups.Remove(popup);
			if (Popups.Count > 0)
			{
				// When a hidden popup closes while another stays visible, nothing changes;
				// otherwise the most recently added one is shown again. For example, after opening
				// A, B and C, closing C shows B.
				if (Popups.None(p => p.Mode == PopupDisplayStrategy.DisplayMode.Visible))
				{
					Popups.Last().Mode = PopupDisplayStrategy.DisplayMode.Visible;
				}
			}
			else
			{
				// The last popup has closed, so the lock taken on the first open is released.
				Unlock();
			}
		}

		/// <summary>
		/// Lock to access the Messaging Service.
		/// </summary>
		protected abstract void Lock();

		/// <summary>
		/// Unlock the Messaging Service.
		/// </summary>
		protected abstract void Unlock();
	}
}
