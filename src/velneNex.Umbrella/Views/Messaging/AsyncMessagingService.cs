/*
 * Maps each registered view-model type to a factory that builds its view, then shows a view model
 * by building that view on the dispatcher scheduler and handing it to a display strategy. Three
 * result sources are merged: the controller's Complete and Cancel calls and the strategy's own
 * exit. Register must be called for a view-model type before ShowAsync can find it. The two
 * subjects are shared by every ShowAsync call, so ObserveShown and ObserveClosed subscribers see
 * the view models of all displays made through this instance until Dispose tears the subjects
 * down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using velneNex.Umbrella.Services.Messaging;
using CommonServiceLocator;
using System.Reactive.Linq;
using Windows.UI.Xaml;
using velneNex.Umbrella.Presentation;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using System.Reactive.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Logging;
using System.Reactive;

namespace velneNex.Umbrella.Views.Messaging
{
    public class AsyncMessagingService : IAsyncMessagingService, IDisposable
    {
		#region ctor
		/// <summary>
		/// Builds the strategy that puts a given view on screen and reports its exit; called once
		/// per display, from the SelectMany that runs after the switch to the background scheduler.
		/// </summary>
		private readonly Func<FrameworkElement, IAsyncMessaginServiceDisplayStrategy> _displayStrategyFactory;
		/// <summary>
		/// Wraps the built view as an IView for view models deriving from ViewModelBase; the
		/// shorter constructor supplies a GenericView bound to the dispatcher scheduler.
		/// </summary>
		private readonly Func<FrameworkElement, IView> _viewModelViewFactory;
		private readonly IScheduler _dispatcherScheduler;
		private readonly IScheduler _backgroundScheduler;

		public AsyncMessagingService(Func<FrameworkElement, IAsyncMessaginServiceDisplayStrategy> displayStrategyFactory, IScheduler dispatcherScheduler, IScheduler backgroundScheduler)
			: this(displayStrategyFactory, view => new GenericView(view, dispatcherScheduler, true), dispatcherScheduler, backgroundScheduler)
		{ }

		public AsyncMessagingService(Func<FrameworkElement, IAsyncMessaginServiceDisplayStrategy> displayStrategyFactory, Func<FrameworkElement, IView> viewModelViewFactory, IScheduler dispatcherScheduler, IScheduler backgroundScheduler)
        {
            _displayStrategyFactory = displayStrategyFactory;
            _viewModelViewFactory = viewModelViewFactory;
            _dispatcherScheduler = dispatcherScheduler;
			_backgroundScheduler = backgroundScheduler;
        }
        #endregion

        /// <summary>
        /// Keyed by the type argument given to Register; registering the same view-model type again
        /// replaces the earlier factory.
        /// </summary>
        private readonly IDictionary<Type, Func<object, FrameworkElement>> _regiteredTypes = new Dictionary<Type, Func<object, FrameworkElement>>();
        /// <summary>
        /// Emits each view model as soon as its display strategy's exit sequence is subscribed.
        /// </summary>
        private readonly Subject<IMessagingViewModel> _shownViewModel = new Subject<IMessagingViewModel>();
        /// <summary>
        /// Emits each view model when its display strategy's exit sequence completes, fails or is
        /// unsubscribed.
        /// </summary>
        private readonly Subject<IMessagingViewModel> _closedViewModel = new Subject<IMessagingViewModel>();

        /// <summary>
        /// With no predicate every view model matches; the view model itself is dropped and only a
        /// Unit is emitted per match.
        /// </summary>
        public IObservable<Unit> ObserveShown(Func<IMessagingViewModel, bool> predicate = null)
        {
            return _shownViewModel.Where(vm => predicate == null || predicate(vm)).SelectUnit();
        }
        public IObservable<Unit> ObserveClosed(Func<IMessagingViewModel, bool> predicate = null)
        {
            return _closedViewModel.Where(vm => predicate == null || predicate(vm)).SelectUnit();
        }
        public IAsyncValue<MessagingResult> ShowAsync<TViewModel>(TViewModel vm)
            where TViewModel : IMessagingViewModel
        {
            // The generic constraint already guarantees the interface, so this is null only when
            // vm itself is null; the error is delivered through the async value instead of being
            // thrown.
            var viewModel = vm as IMessagingViewModel;
            if (viewModel == null)
                return AsyncValueExtensions.AsAsyncValue(Observable.Throw<MessagingResult>(new ArgumentNullException("vm", "ViewModel must not be null, and must implement IMessagingViewModel"), Schedulers.Default));

            // Lookup uses the compile-time type argument, not vm.GetType(): a view model
            // registered as DerivedVm but passed through a variable typed as BaseVm resolves
            // BaseVm's entry, or none.
            var vmType = typeof(TViewModel);
            var viewFactory = _regiteredTypes.GetValueOrDefault(vmType);
            // An unregistered type is logged and yields an empty async value rather than an error.
            if (viewFactory == null)
            {
                this.Log().ErrorFormat("MESSAGING: Cannot find view type for ", vmType);
                return AsyncValue.Empty<MessagingResult>(_backgroundScheduler);
            }

            // The view is created and given its DataContext on the dispatcher scheduler; the rest
            // of the pipeline then moves to the background scheduler.
            return AsyncValue
                .DeferredStart(
                    () =>
                    {
                        var v = viewFactory(viewModel);
                        v.DataContext = viewModel;
                        return v;
                    },
                    _dispatcherScheduler
                    )
                    .ObserveOn(_backgroundScheduler)
                .SelectMany(view =>
                {
                    var displayStrategy = _displayStrategyFactory(view);
                    MessagingController controller = new MessagingController();
                    // A fresh controller per display lets the view model end it: Complete maps to
                    // Completed and Cancel to Canceled in the merge below.
                    viewModel.Controller = controller;
                    viewModel.Maybe<ViewModelBase>(vmb => vmb.SetView(_viewModelViewFactory(view)));

                    // All three sources feed one stream; a strategy exit is reported as Canceled,
                    // so closing the view without calling Complete counts as a cancellation.
                    return Observable.Merge
                    (
                        _backgroundScheduler,
                        controller.CompleteSubject.Select(_ => MessagingResult.Completed),
                        controller.CancelSubject.Select(_ => MessagingResult.Canceled),
                        displayStrategy.ShowAndWaitForExit()
                            .DoOnSubscribe(() => _shownViewModel.OnNext(viewModel))
                            .Select(_ => MessagingResult.Canceled)
                            .Finally(() => _closedViewModel.OnNext(viewModel))
                    ).Finally(() => _dispatcherScheduler.Schedule(() =>
                    {
                        var v = view;
                        // Once the merged sequence ends or is unsubscribed, the binding is cleared
                        // on the dispatcher only if the view still holds this view model, so a
                        // view already rebound elsewhere keeps its context.
                        if (viewModel.Equals(v.DataContext))
                            v.DataContext = null;
                    }));
                 })
                 .AsAsyncValue();
        }

        /// <summary>
        /// Returns the service so that registrations can be chained; the factory receives the view
        /// model being shown.
        /// </summary>
        public AsyncMessagingService Register<TViewModel, TView>(Func<TViewModel, TView> viewFactory)
            where TViewModel : class, IMessagingViewModel
            where TView : FrameworkElement
        {
            var vmType = typeof(TViewModel);
            this.Log().InfoFormat("Register view for view model of type {0}", vmType);
            _regiteredTypes[vmType] = vm => viewFactory(vm as TViewModel);
            return this;
        }

        #region IDisposable Members
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~AsyncMessagingService()
        {
            Dispose(false);
        }

        /// <summary>
        /// Behaves the same for explicit disposal and finalization: both shared subjects are
        /// disposed whatever the value of disposing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            _shownViewModel.Dispose();
            _closedViewModel.Dispose();
        }
        #endregion
   
    }

    public static class AsyncMessagingServiceExtensions
    {
        /// <summary>
        /// For views with a parameterless constructor; each show builds a new instance and ignores
        /// the view model.
        /// </summary>
        public static AsyncMessagingService Register<TViewModel, TView>(this AsyncMessagingService service)
            where TViewModel : class, IMessagingViewModel
            where TView : FrameworkElement, new()
        {
            service.Register<TViewModel, TView>(_ => new TView());
            return service;
        }

        /// <summary>
        /// The supplied factory is called once per show and is not given the view model.
        /// </summary>
        public static AsyncMessagingService Register<TViewModel, TView>(this AsyncMessagingService service, Func<TView> viewFactory)
            where TViewModel : class, IMessagingViewModel
            where TView : FrameworkElement
        {
            service.Register<TViewModel, TView>(_ => viewFactory());
            return service;
        }
    }
}
