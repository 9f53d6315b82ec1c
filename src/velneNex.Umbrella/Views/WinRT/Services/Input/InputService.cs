/*
 * Keeps a single replayed "last known pointer position" for the root frame.
 * StartMonitoringPointerPosition merges pressed, moved and released pointer events with the
 * window's current pointer position and pushes each new point into a one-item replay subject.
 * PointerPosition hands out that subject, so new subscribers get the latest point at once,
 * starting from (0, 0). StopMonitoringPointerPosition and Dispose end the event subscription.
 */
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.WinRT.Utilities.Core.Services.Input;
using System;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Windows.UI.Core;
using Windows.UI.Input;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;

namespace velneNex.Umbrella.Views.WinRT.Services.Input
{
	public class InputService : IInputService, IDisposable
	{
		/// <summary>
		/// Assigning a new subscription disposes the previous one, so calling Start twice replaces
		/// the monitoring instead of stacking it, and assigning null in Stop ends it.
		/// </summary>
		private SerialDisposable _observeCurrentPointerPositionSubscription = new SerialDisposable();
		private ReplaySubject<Windows.Foundation.Point> _lastKnownPointerPosition = null;
		private Frame _rootFrame;
		private IScheduler _dispatcher;

		/// <param name="pointerPositionReplayScheduler">Closured scheduler use to cleanup the replayed values from _lastKnownPointerPosition.</param>
		/// <param name="dispatcher">Where to dispatch the pointer events coming from mouse/touch.</param>
		public InputService(Frame rootFrame, IScheduler pointerPositionReplayScheduler = null, IScheduler dispatcher = null)
		{
			// A buffer size of 1 means subscribers receive only the most recent point, not the
			// whole history.
			_lastKnownPointerPosition = new ReplaySubject<Windows.Foundation.Point>(1, pointerPositionReplayScheduler ?? Schedulers.Default);
			_rootFrame = rootFrame;
			_dispatcher = dispatcher ?? new CoreDispatcherScheduler(rootFrame.Dispatcher).AsSafe();

			// Seeding ensures PointerPosition yields a value even before monitoring starts or any
			// pointer event arrives.
			_lastKnownPointerPosition.OnNext(new Windows.Foundation.Point(0, 0));
		}

		public void StartMonitoringPointerPosition()
		{
			// Errors are only logged here and never forwarded to the replay subject, so
			// PointerPosition subscribers keep the last point rather than seeing a failure.
			_observeCurrentPointerPositionSubscription.Disposable = ObserveMouseOrTouchPosition(_rootFrame)
				.Do(position => _lastKnownPointerPosition.OnNext(position))
				.Subscribe(
					_ => { },
					ex => this.Log().Error("Pointer position monitoring subscription failed", ex));
		}

		public void StopMonitoringPointerPosition()
		{
			_observeCurrentPointerPositionSubscription.Disposable = null;
		}

		/// <remarks>
		/// http://stackoverflow.com/questions/12604546/getting-last-known-pointer-position
		/// </remarks>
		private IObservable<Windows.Foundation.Point> ObserveMouseOrTouchPosition(UIElement currentWindow)
		{
			return ObservePointerEvent(currentWindow, UIElement.PointerPressedEvent)
				.Merge(ObservePointerEvent(currentWindow, UIElement.PointerMovedEvent))
				.Merge(ObservePointerEvent(currentWindow, UIElement.PointerReleasedEvent))
				.Select(args => args.EventArgs.GetCurrentPoint(_rootFrame).RawPosition)
				.StartWith(() => Windows.ApplicationModel.Core.CoreApplication.MainView.CoreWindow.PointerPosition, _dispatcher)
				.SubscribeOn(_dispatcher)
				.DistinctUntilChanged(); //since we replay the values
		}

		private IObservable<System.Reactive.EventPattern<PointerRoutedEventArgs>> ObservePointerEvent(UIElement currentWindow, RoutedEvent @event)
		{
			return Observable
				.FromEventPattern<PointerEventHandler, PointerRoutedEventArgs>(
					h => currentWindow.AddHandler(@event, h, true),
					h => currentWindow.RemoveHandler(@event, h),
					System.Reactive.Concurrency.Scheduler.Immediate);
		}

		public IObservable<Windows.Foundation.Point> PointerPosition()
		{
			return _lastKnownPointerPosition;
		}

		#region IDisposable members

		/// <remarks>
		/// http://msdn.microsoft.com/en-us/library/b1yfkh5e.aspx
		/// </remarks>
		~InputService()
		{
			Dispose(false);
		}
		public void Dispose()
		{
			Dispose(true);
			
			// Suppress finalization since we already cleaned up the managed and unmanaged resources
			GC.SuppressFinalize(this);
		}
		protected virtual void Dispose(bool disposing)
		{
			// The finalizer path passes false, so it releases nothing.
			if (disposing)
			{
				_lastKnownPointerPosition.SafeDispose();
				_lastKnownPointerPosition = null;

				_observeCurrentPointerPositionSubscription.SafeDispose();
				_observeCurrentPointerPositionSubscription = null;
			}
		}

		#endregion IDisposable members

	}
}
