/*
 * Turns the phone's hardware back and camera button events into Rx observables. Each back press is
 * pushed to one subject, and only presses that none of its subscribers cancelled are pushed on to
 * a second, "confirmed" subject. Camera observables attach to the static platform events when
 * subscribed and run the attach and detach on the injected background scheduler. Dispose releases
 * both subjects and detaches the back handler.
 */
using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using velneNex.Umbrella.Extensions;
using Windows.Phone.UI.Input;

namespace velneNex.Umbrella.Services.Input
{
	public class HardwareButtonsService : IHardwareButtonsService, IBackButtonService, IDisposable
	{
		/// <summary>
		/// Capacity 3 matches the three items MonitorBackButton adds: the two subjects and the
		/// handler-removal action.
		/// </summary>
		private readonly CompositeDisposable _subscriptions = new CompositeDisposable(3);
		private readonly IScheduler _backgroundScheduler;
		private ISubject<Cancellable> _backPressedSubject;
		private ISubject<Cancellable> _backPressedConfirmedSubject;

		public HardwareButtonsService(IScheduler backgroundScheduler)
		{
			_backgroundScheduler = backgroundScheduler
				.Validation()
				.NotNull("backgroundScheduler");

			// Creates the subjects before any caller can ask for them, so the Empty fallbacks
			// below are not reached once construction finishes.
			MonitorBackButton();
		}

		//
		// BACK BUTTON
		//

		public bool AreHardwareButtonsPresent => true;
		public bool IsBackButtonAvailable => true;

		/// <summary>
		/// Subscribers receive only presses that happen after they subscribe, because a plain
		/// subject replays nothing.
		/// </summary>
		public IObservable<Cancellable> ObserveBackPressed()
		{
			return _backPressedSubject ?? Observable.Empty<Cancellable>();
		}

		public IObservable<Cancellable> ObserveBackPressedConfirmed()
		{
			return _backPressedConfirmedSubject ?? Observable.Empty<Cancellable>();
		}

		private void MonitorBackButton()
		{
			// Make sure the subject is explicitly disposed, in case something forget to delete events subscription.
			_backPressedSubject = new Subject<Cancellable>().DisposeWith(_subscriptions);
			_backPressedConfirmedSubject = new Subject<Cancellable>().DisposeWith(_subscriptions);

			HardwareButtons.BackPressed += HardwareButtons_BackPressed;
			// Without this, the static event would keep a reference to this instance after
			// Dispose.
			_subscriptions.Add(() => HardwareButtons.BackPressed -= HardwareButtons_BackPressed);
		}

		private void HardwareButtons_BackPressed(object sender, BackPressedEventArgs e)
		{
			// The Cancellable wraps an action that marks the platform event handled.
			var backRequested = new Cancellable(() => e.Handled = true);

			this._backPressedSubject.OnNext(backRequested);

			if (!backRequested.IsCancelled)
			{
				this._backPressedConfirmedSubject.OnNext(backRequested);
			}
		}

		//
		// CAMERA
		//

		public IObservable<Unit> ObserveCameraHalfPressed()
		{
			// Each call builds a new observable whose handler is attached on subscription and
			// removed when the subscription is disposed.
			return Observable
				.FromEventPattern<EventHandler<CameraEventArgs>, CameraEventArgs>(
					h => HardwareButtons.CameraHalfPressed += h,
					h => HardwareButtons.CameraHalfPressed -= h,
					_backgroundScheduler)
				.SelectUnit();
		}

		public IObservable<Unit> ObserveCameraPressed()
		{
			return Observable
				.FromEventPattern<EventHandler<CameraEventArgs>, CameraEventArgs>(
					h => HardwareButtons.CameraPressed += h,
					h => HardwareButtons.CameraPressed -= h,
					_backgroundScheduler)
				.SelectUnit();
		}

		public IObservable<Unit> ObserveCameraReleased()
		{
			return Observable
				.FromEventPattern<EventHandler<CameraEventArgs>, CameraEventArgs>(
					h => HardwareButtons.CameraReleased += h,
					h => HardwareButtons.CameraReleased -= h,
					_backgroundScheduler)
				.SelectUnit();
		}

		//
		// DISPOSAL
		//

		public void Dispose()
		{
			_subscriptions.Dispose();
		}
	}
}
