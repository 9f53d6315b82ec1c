/*
 * Shows the diagnostics screen when F12 is pressed rapidly on the current core window, or whenever
 * the optional extra observable fires. Init builds both pipelines and returns one disposable that
 * owns them, so the caller must keep it and dispose it to unhook the key handler. Each trigger
 * calls the activities controller's ShowDiagnostics with a cancellation token. Subscription errors
 * are logged rather than thrown.
 */
using velneNex.Umbrella;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using Solridex.Presentation;
using Solridex.Presentation.Activities;
using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Windows.Foundation;
using Windows.UI.Core;
using Windows.UI.Xaml;
using System.Diagnostics.CodeAnalysis;
using Windows.System;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;

namespace Solridex.Presentation.Content.Diagnostics
{
	public class DiagnosticListener : IDiagnosticListener
	{
		private const VirtualKey DiagnosticKey = VirtualKey.F12;

		/// <summary>
		/// Held as a factory so the controller is resolved at trigger time, not at construction.
		/// </summary>
		private readonly Func<IViewActivitiesController> _controller;

        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields", Justification = "Multi-targeted code")]
        private readonly IScheduler _dispatcher;

		private readonly IObservable<Unit> _otherSource;

        public DiagnosticListener(Func<IViewActivitiesController> controller, IScheduler dispatcher, IObservable<Unit> otherSource = null)
		{
			_controller = controller;
            _dispatcher = dispatcher;
            _otherSource = otherSource;
		}

	    [SuppressMessage("velnenex.Usage", "NV2005", Justification = "GenericApp logic")]
		public IDisposable Init()
		{
			// Capacity two matches the key pipeline plus the optional extra-source pipeline.
			var subscription = new CompositeDisposable(2);

			// Each F12 press opens a window that skips the next three presses and emits on the
			// fourth; if two seconds pass without a press, the window ends quietly as an empty
			// sequence rather than raising a timeout error. Example: presses at 0, 0.3, 0.6, 0.9
			// and 1.2 s make the window opened at 0 emit at 1.2 s.
			ObserveKeyDown(DiagnosticKey)
				.SelectMany(_ => ObserveKeyDown(DiagnosticKey).Skip(3).Timeout(TimeSpan.FromSeconds(2), Observable.Empty<Unit>(Schedulers.Default), Schedulers.Default))
				.SelectManyDisposePrevious((_, ct) => _controller().ShowDiagnostics(ct))
				.Subscribe(
					_ => { },
					ex => this.Log().Error("Subscription error", ex)
				)
				.DisposeWith(subscription);

			if (_otherSource != null)
				_otherSource
				.SelectManyDisposePrevious((_, ct) => _controller().ShowDiagnostics(ct))
				.Subscribe(
					_ => { },
					ex => this.Log().Error("Subscription error", ex)
				)
				.DisposeWith(subscription);

			return subscription;
		}

		private IObservable<Unit> ObserveKeyDown(VirtualKey key)
		{
            // Window.Current is read when the handler is added, so subscription needs a thread
            // with a current window; the handler is added and removed through _dispatcher.
            return Observable.FromEventPattern<TypedEventHandler<CoreWindow, KeyEventArgs>, KeyEventArgs>(
				    h => Window.Current.CoreWindow.KeyDown += h,
                    h => Window.Current.CoreWindow.KeyDown -= h,
                    _dispatcher
			    )
                .Where(x => x.EventArgs.VirtualKey == key)
				.SelectUnit();
		}
	}
}
