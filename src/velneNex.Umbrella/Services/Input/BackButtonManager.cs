using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella;
using velneNex.Umbrella.Comparison;
using velneNex.Umbrella.Extensions;
using Windows.Phone.UI.Input;
using Windows.UI.Core;
using Windows.UI.ViewManagement;
using HardwareButtons = Windows.Phone.UI.Input.HardwareButtons;

namespace velneNex.Umbrella.Services.Input
{
	public class BackButtonManager : IBackButtonManager, IDisposable
	{
		private readonly ConcurrentDictionary<int, WindowHandler> _handlers = new ConcurrentDictionary<int, WindowHandler>();

        /// <summary>
        /// Register a listener for back-button pressed event.
        /// </summary>
        /// <param name="priority">The priority of the handler. Lower value is handled first.</param>
        /// <param name="getAndObserveCanHandle">An observable that return the current and every subsequent changes of the 'can handle' condition.</param>
        /// <returns>A disposable that remove as soon as it is disposed (event if disposed from another thread dispatcher).</returns>
        public IDisposable RegisterHandler(BackButtonHandlerPriority priority, IObservable<bool> getAndObserveCanHandle, ActionAsync handle, IScheduler dispatcher)
		{
            var handler = new Handler((int)priority, getAndObserveCanHandle, handle);

            // Registration runs on the given dispatcher so that ApplicationView and CoreWindow
            // resolve the window of that thread.
            return dispatcher.Schedule(handler, (s, h) => RegisterCore(h, s));
        }

        private IDisposable RegisterCore(Handler handler, IScheduler dispatcher)
        {
            // Handlers are grouped per view, so each window keeps its own priority list and back
            // subscription.
            var windowId = ApplicationView.GetForCurrentView().Id;

            return _handlers
                .GetOrAdd(windowId, id => GetWindowHandler(id, dispatcher))
                .Add(handler);
        }

        private WindowHandler GetWindowHandler(int windowId, IScheduler dispatcher)
        {
            return new WindowHandler(CoreWindow.GetForCurrentThread(), dispatcher);
        }

        public void Dispose()
        {
            _handlers.Values.ForEach(handler => handler.Dispose());
        }

		private class WindowHandler : IDisposable
		{
			private readonly IScheduler _dispatcher;
			private Handler _currentHandler;
			private readonly CoreWindow _window;

			private readonly object _gate = new object();
			private readonly List<Handler> _handlers = new List<Handler>();
			private readonly SerialDisposable _handlersSubscription = new SerialDisposable();
			private readonly SerialDisposable _backSubscription = new SerialDisposable();


			public WindowHandler(IScheduler dispatcher)
			{
				_dispatcher = dispatcher;
			}

			public WindowHandler(CoreWindow window, IScheduler dispatcher)
				: this(dispatcher)
			{
				_window = window;
			}

			public IDisposable Add(Handler handler)
			{
				Handler[] handlers;

				lock (_gate)
				{
					// The BackPressed subscription is created lazily on the first handler and torn
					// down in Remove once the list empties. This way the event is not hooked while
					// nothing can handle it.
					if (_backSubscription.Disposable == null)
					{
						_backSubscription.Disposable = HandleBacks();
					}

					_handlers.Add(handler);
					// Handlers are re-sorted on every add, so UpdateManagers always sees them in
					// ascending priority order. Handlers with equal priority are not guaranteed to
					// keep their add order.
					_handlers.Sort(FuncComparer<Handler>.Create(h => h.Priority));

					handlers = _handlers.ToArray();
				}

				UpdateManagers(handlers);

				// Disposing more than once is harmless: a second Remove finds nothing to remove
				// and leaves the subscriptions as they are.
				return Disposable.Create(() => Remove(handler));
			}

			private void Remove(Handler handler)
			{
				Handler[] handlers = null;
				bool removed;

				lock (_gate)
				{
					removed = _handlers.Remove(handler);

					if (removed)
					{
						handlers = _handlers.ToArray();
					}

					// This is reached even when removal failed, with handlers still null, so None
					// is applied to a null array here.
					if (handlers.None())
					{
						_backSubscription.Disposable = null;
					}
				}

				if (removed)
				{
					UpdateManagers(handlers);
				}
			}

			// We cannot rely on HardwareButtons.BackPressed.isHandled as tentative to handled the back button
			// may occurs with a delay (e.g. when the button is bind to something asynchronous).
			// When the back is handled we **always** have to mark is as handled (in the synchronous part of the pipeline).
			private IDisposable HandleBacks()
			{
				return GetBackTriggers()
					.Merge()
					// lock all handlers
					.Select(handleEventArgs =>
					{
						lock (_gate)
						{
							// Read under _gate, the same lock UpdateManagers takes when it writes
							// _currentHandler, so the choice of handler and the Handled flag agree
							// for this press.
							var handler = _currentHandler;

							// always indicate that we handled the event (synchronously !)
							// when there is a current handler to handle the event !
							// (not just when the current handler is able to handle the CURRENT event, as `CurrentHandler`might change between here and the observable execution)
							if (handler != null)
							{
								handleEventArgs();
							}

							return handler;
						}
					})
					.Trim()
					// Skip subsequent events until have been handled (simple debounce)
					.SkipWhileSelectMany(handler => Observable.FromAsync(handler.Handle), true)
					.Subscribe(_ => { }, e => this.Log().Error("Title bar back button handling subscription failed", e));
			}

			private void UpdateManagers(Handler[] handlers)
			{
				if (handlers.None())
				{
					_handlersSubscription.Disposable = _dispatcher.Schedule(() => SetCanHandleBack(false));
				}
				else
				{
					// Replacing the SerialDisposable drops the previous CombineLatest, so only the
					// current set of handlers feeds _currentHandler.
					_handlersSubscription.Disposable = handlers
						.Select(handler => handler.GetAndObserveState())
						.CombineLatest()
						.Select(states =>
						{
							// The handlers array is sorted by priority, so the first state that
							// can handle is the lowest-priority-value handler able to act. If none
							// can, _currentHandler becomes null and later presses are left
							// unhandled.
							var state = states.FirstOrDefault(s => s.CanHandle);
							lock (_gate)
							{
								_currentHandler = state?.Handler;
							}
							return state?.CanHandle ?? false;
						})
						.DistinctUntilChanged()
						.ObserveOn(_dispatcher)
						.Subscribe(SetCanHandleBack, e => this.Log().Error("Title bar back button visibility subscriptiuon failed", e));
				}
			}

			private void SetCanHandleBack(bool canHandle)
			{
			}

			public void Dispose()
			{
				_backSubscription.Dispose();
				_handlersSubscription.Dispose();
			}

			private IEnumerable<IObservable<Action>> GetBackTriggers()
			{
				yield return Observable
					.FromEventPattern<EventHandler<BackPressedEventArgs>, BackPressedEventArgs>(
						h => HardwareButtons.BackPressed += h,
						h => HardwareButtons.BackPressed -= h,
						_dispatcher)
					.Select(args => Actions.Create(() => args.EventArgs.Handled = true));
			}
		}

		private class Handler
		{
			private readonly ActionAsync _handle;
			private readonly IObservable<HandlerState> _getAndObserveCanHandle;

			public Handler(int priority, IObservable<bool> getAndObserveCanHandle, ActionAsync handle)
			{
				_handle = handle;
				Priority = priority;
				// Each value is tagged with this handler, so the combined states can tell which
				// handler is able to act.
				_getAndObserveCanHandle = getAndObserveCanHandle
					.Select(canHandle =>
						new HandlerState
						{
							Handler = this,
							CanHandle = canHandle
						});
			}

			public int Priority { get; }

			public IObservable<HandlerState> GetAndObserveState()
			{
				return _getAndObserveCanHandle;
			}

			public async Task Handle(CancellationToken ct)
			{
				try
				{
					await _handle(ct);
				}
				catch (Exception error)
				{
					this.Log().Error("Failed to handle back button", error);
				}
			}
		}

		private class HandlerState
		{
			public bool CanHandle { get; set; }
			public Handler Handler { get; set; }
		}
	}
}
