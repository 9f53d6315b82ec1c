/*
 * Wraps a control adapter that shows one active child view among several, and exposes its load
 * state, active view, child views and visibility changes as observables. The constructor seeds a
 * load-state subject with the caller's flag and then pushes true or false on the view's Loaded and
 * Unloaded events. Adapter changes to the active child are turned into ViewContext values and fed
 * into a second subject. Visibility requests are held back until the adapter reports no animation,
 * and pending requests are tracked per view name. Dispose tears down the subjects, the pending
 * visibility requests and the adapter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Windows.UI.Xaml;
using velneNex.Umbrella.Collections;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Observables;

namespace velneNex.Umbrella.Presentation.Light
{
    public class SingleActiveViewMultiView : ISingleActiveViewMultiView
    {
        private readonly ISingleActiveViewMultiViewControlAdapter _controlAdapter;
        private readonly ISubject<bool> _loadedState;
        private readonly ISubject<ViewContext> _activeView;
        /// <summary>
        /// Holds one pending visibility request per view name; assigning a new Disposable to the
        /// SerialDisposable disposes the request it replaces.
        /// </summary>
        private readonly SynchronizedDictionary<string, SerialDisposable> _setChildViewVisibilitySubscriptions = new SynchronizedDictionary<string, SerialDisposable>();
        private readonly CompositeDisposable _subscriptions = new CompositeDisposable(4);
        private bool _isDisposed;

        public IScheduler Dispatcher { get; }

        public SingleActiveViewMultiView(ISingleActiveViewMultiViewControlAdapter controlAdapter, bool alreadyLoaded, IScheduler dispatcher)
        {
            Dispatcher = dispatcher;
            _controlAdapter = controlAdapter;

            _loadedState = new ReplayOneSubject<bool>(Schedulers.Default).DisposeWith(_subscriptions);
            _activeView = new ReplayOneSubject<ViewContext>(Schedulers.Default).DisposeWith(_subscriptions);

            // The adapter is hooked before the load flag is pushed, so the active-view pipeline
            // exists before any load state is published.
            HookToControlAdapter();

            // Seeds the state with the caller's flag, because a view that is already loaded will
            // not raise Loaded again.
            _loadedState.OnNext(alreadyLoaded);
            Observable.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(h => new RoutedEventHandler(h), h => _controlAdapter.View.Loaded += h, h => { }, Scheduler.Immediate)
                .Subscribe(_ => _loadedState.OnNext(true), ex => this.Log().Error(ex))
                .DisposeWith(_subscriptions);
            Observable.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(h => new RoutedEventHandler(h), h => _controlAdapter.View.Unloaded += h, h => { }, Scheduler.Immediate)
                .Subscribe(_ => _loadedState.OnNext(false), ex => this.Log().Error(ex))
                .DisposeWith(_subscriptions);
        }

        private void HookToControlAdapter()
        {
            // Consecutive active views with the same Name are dropped, so switching A, A, B yields
            // contexts for A and B only.
            _controlAdapter.ObserveActiveChildView()
                .Trim()
                .DistinctUntilChanged(x => x.Name)
                .Select(x => CreateViewContext(x, true))
                .Subscribe(_activeView);
        }

        private ViewContext CreateViewContext(FrameworkElement control, bool isActive)
        {
            return new ViewContext(this, control, control.Name, isActive);
        }

        /// <summary>
        /// DistinctUntilChanged keeps a Loaded event on an already loaded view silent:
        /// alreadyLoaded true followed by Loaded gives true, true, which emits once.
        /// </summary>
        public IObservable<Unit> Loaded => _loadedState.DistinctUntilChanged().WhereTrue().SelectUnit();
        public IObservable<Unit> Unloaded => _loadedState.DistinctUntilChanged().WhereFalse().SelectUnit();

        public IObservable<Unit> GetLoadedForElementName(string name)
        {
            // FindName runs on the Dispatcher when subscribed, not when this method is called.
            return AsyncValue.DeferredStart(() => _controlAdapter.View.FindName(name) as FrameworkElement, Dispatcher)
                .SelectMany(element =>
                            {
                                // A missing element is logged and answered with a single Unit, so
                                // a caller waiting on it still continues.
                                if (element == null)
                                {
                                    this.Log().ErrorFormat("Cannot find FrameworkElement {0} in View. Check view / VM ctor.", name);
                                    return Observable.Return(Unit.Default, Dispatcher);
                                }

                                // Otherwise every Loaded event of the element emits a Unit until
                                // the subscription is disposed.
                                return Observable.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(
                                    h => element.Loaded += h,
                                    h => element.Loaded -= h, Scheduler.Immediate)
                                    .SelectUnit();
                            });
        }

        public IObservable<Unit> GetUnLoadedForElementName(string name)
        {
            return AsyncValue.DeferredStart(() => _controlAdapter.View.FindName(name) as FrameworkElement, Dispatcher)
                .SelectMany(element =>
                {
                    if (element == null)
                    {
                        this.Log().ErrorFormat("Cannot find FrameworkElement {0} in View. Check view / VM ctor.", name);
                        return Observable.Return(Unit.Default, Dispatcher);
                    }

                    return Observable.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(
                        h => element.Unloaded += h,
                        h => Dispatcher.Schedule(() => element.Maybe(p => p.Unloaded -= h)), Scheduler.Immediate)
                        .SelectUnit();
                });
        }
        public IDictionary<object, object> Resources
        {
            get
            {
                // Resource access is not supported by this view and always throws.
                throw new NotSupportedException();
            }
        }
        public IObservable<ViewContext> ObserveActiveView()
        {
            return _activeView;
        }

        public IAsyncValue<ViewContext[]> GetChildViews()
        {
            // Each change to the child list or the active child rebuilds the whole array, marking
            // the element that is the same instance as the active one. For example, views [A, B]
            // with B active give [A inactive, B active].
            return _controlAdapter.ObserveChildViews()
                .CombineLatest(_controlAdapter.ObserveActiveChildView(), (allviews, selectedView) => new { AllViews = allviews, SelectedView = selectedView })
                .AsAsyncValue()
                .Select(newContext => newContext.AllViews.Select(view => CreateViewContext(view, view == newContext.SelectedView)).ToArray());
        }

        public void Dispose()
        {
            // The flag keeps a repeated Dispose call from disposing the subjects and the adapter
            // again.
            if (!_isDisposed)
            {
                Dispose(true);
                GC.SuppressFinalize(this);
                _isDisposed = true;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            _subscriptions.Dispose();
            foreach (var subs in _setChildViewVisibilitySubscriptions.Values)
                subs.Dispose();

            _controlAdapter.Dispose();
        }

        ~SingleActiveViewMultiView()
        {
            Dispose(false);
        }

        /// <summary>
        /// Nothing happens until the result is subscribed. At that point the request waits for the
        /// adapter to report no animation, applies the visibility, and signals the returned value.
        /// Finally removes the name's entry once the request ends or is disposed.
        /// </summary>
        public IAsyncValue<Unit> SetChildViewVisibility(string viewName, bool visible)
        {
            var vm = new Subject<Unit>();

            // FindOrCreate reuses the name's SerialDisposable, so a newer request for the same
            // view cancels an older one that is still waiting.
            return vm.DoOnSubscribe(() => _setChildViewVisibilitySubscriptions
                .FindOrCreate(viewName, () => new SerialDisposable())
                .Disposable = _controlAdapter.ObserveIsAnimating()
                .WhereFalse()
                .Do(x => _controlAdapter.SetChildViewVisibility(viewName, visible))
                .SelectValueUnit()
                .Finally(() => _setChildViewVisibilitySubscriptions.Remove(viewName))
                .Subscribe(_ => vm.OnNext(), ex => this.Log().Error(ex)))

                .AsAsyncValue();
        }

        public IObservable<bool> ObserveIsAnimating()
        {
            return _controlAdapter.ObserveIsAnimating();
        }
    }
}
