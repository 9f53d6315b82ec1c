using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Runtime.CompilerServices;
using velneNex.Umbrella.Builder;
using velneNex.Umbrella.Collections;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Web.Query.Cache;

namespace velneNex.Umbrella.Presentation.Light.Extensions
{
    /// <summary>
    /// Screen-level extension that creates, caches by name and disposes the async value view models
    /// of one owner view model; every instance is passed through the static provider builder chain
    /// when constructed.
    /// </summary>
    public class AsyncValueViewModelProvider : IViewModelExtension, IDisposable
    {
        #region Default settings

        /// <summary>
        /// Sets the AsyncValueViewModelProvider for all the view models of the application
        /// </summary>
        private static Func<AsyncValueViewModelProvider, AsyncValueViewModelProvider> _providerBuilder = p => p;

        public static TimeSpan? DefaultAutoFetch { get; set; }
        public static TimeSpan? DefaultAutoRefresh { get; set; }
        public static TimeSpan? DefaultCacheOnlyMaxAge { get; set; }

        /// <summary>
        /// If set to true, the AsyncValueViewModelProvider will try to start from the cached value
        /// </summary>
        public static bool DefaultStartFromCache { get; set; }

        /// <summary>
        /// Indicates if a refresh triggered can be executed when the 
        /// associated view is not loaded
        /// </summary>
        public static RefreshTriggerBufferingMode RefreshTriggerBufferingMode { get; set; }

        /// <summary>
        /// Indicates if the view models can be created on the UI 
        /// thread, making the application unresponsive.
        /// </summary>
        public static bool AllowUIThreadCreation { get; set; }

        /// <summary>
        /// Append a new provider builder to the existing one.
        /// </summary>
        /// <param name="build"></param>
        public static void AppendBuilder(Func<AsyncValueViewModelProvider, AsyncValueViewModelProvider> build)
        {
            Func<AsyncValueViewModelProvider, AsyncValueViewModelProvider> previousBuilder = _providerBuilder;

            // The previous builder is captured in a local so each appended builder wraps the chain
            // built so far; builders run in the order they were appended.
            _providerBuilder = provider => build(previousBuilder(provider));
        }

        /// <summary>
        /// Defaults apply to every provider created afterwards; changing them later only affects
        /// view models built after the change.
        /// </summary>
        static AsyncValueViewModelProvider()
        {
            DefaultStartFromCache = true;
            // With these defaults a view model auto-fetches after 175 ms, auto-refreshes after 1 s
            // and accepts cache-only values up to 7 days old.
            DefaultAutoFetch = TimeSpan.FromMilliseconds(175);
            DefaultAutoRefresh = TimeSpan.FromSeconds(1);
            DefaultCacheOnlyMaxAge = TimeSpan.FromDays(7);
            // UI thread creation is allowed by default and only logged as a warning when a
            // debugger is attached.
            AllowUIThreadCreation = true;
        }

        #endregion

        /// <summary>
        /// Plain subject with no replay: subscribers see only view models registered after they
        /// subscribe.
        /// </summary>
        private Subject<IAsyncValueViewModel> _registeredViewModels = new Subject<IAsyncValueViewModel>();

        /// <summary>
        /// In order to respect the MVVM pattern, control who owns the View Model
        /// in order to subscribe all the global features (init gate) to the correct
        /// view model
        /// </summary>
        /// <param name="owner"></param>
        public AsyncValueViewModelProvider(ViewModelBase owner)
        {
            Owner = owner;

            // Completing the subject when the owner's subscriptions are disposed ends every
            // RegisteredViewModels subscription with the owner.
            owner.Subscriptions.Add(Actions.ToDisposable(() =>
            {
                _registeredViewModels.OnCompleted();
            }));

            // Runs last so appended builders see an instance whose Owner is already set; its
            // return value is ignored, so builders must configure the instance in place.
            _providerBuilder(this);
        }

        /// <summary>
        /// Default schedulers used for all the view models
        /// </summary>
        public ISchedulers DefaultSchedulers { get; set; }

        /// <summary>
        /// Owner of the view model
        /// </summary>
        public ViewModelBase Owner { get; private set; }

        /// <summary>
        /// Gate used by all view model to block the initialization
        /// (Load)
        /// </summary>
        public IInitializationGate Gate { get; set; }

        /// <summary>
        /// Default view model builder invoked on all AVVMs created
        /// through the same provider.
        /// </summary>
        public Func<IAsyncValueViewModelBuilder, IAsyncValueViewModelBuilder> DefaultBuilder { get; set; }

        /// <summary>
        /// Return an observable that get all the AVVM that are
        /// registered
        /// This observable DOES NOT yield all of the past registered AVVM.
        /// If some AVVM are registered before calling this property, new subscribers
        /// will not receive them
        /// </summary>
        public IObservable<IAsyncValueViewModel> RegisteredViewModels
        {
            get { return _registeredViewModels; }
        }

        /// <summary>
        /// Create a AsyncValueViewModel with the same type for return and 
        /// storage by using the builder syntax.
        /// Helper method for generation of a unique name based on the CallerMemberName.
        /// </summary>
        /// <typeparam name="T">Type of the cached </typeparam>
        /// <param name="vmFactory">Builder syntax to create the AVVM</param>
        /// <param name="debugAvvmName">Util to create a unique name for the AVVM if not provided. Usually not provided in release code.</param>
        public IAsyncValueViewModel<T> Create<T>(Func<IAsyncValueViewModelBuilder<T, T>, IAsyncValueViewModelBuilder<T, T>> vmFactory, [CallerMemberName] string debugAvvmName = null) where T : class
        {
            // Generate name with the MemberName if no name exist
            string name = debugAvvmName ?? Guid.NewGuid().ToString();

            // Without a caller name a GUID is used, so every call creates a distinct view model
            // rather than reusing a cached one.
            return Create<T, T>(name, bld =>
            {
                var builder = vmFactory(bld);
                builder.ToResult = x => x;
                return builder;
            });
        }

        /// <summary>
        /// Create a AsyncValueViewModel with the same type for return and 
        /// storage by using the builder syntax
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="name">Name used to cached the avvm</param>
        /// <param name="vmFactory">Builder syntax (with initial name) to create the AVVM</param>
        public IAsyncValueViewModel<T> Create<T>(string name, Func<IAsyncValueViewModelBuilder<T, T>, IAsyncValueViewModelBuilder<T, T>> vmFactory) where T : class
        {
            return Create<T, T>(name, bld =>
            {
                var builder = vmFactory(bld);
                builder.ToResult = x => x;
                return builder;
            });
        }

        /// <summary>
        /// Find or create a AsyncValueViewModel with the same type for source and 
        /// return by using the builder syntax
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="name">Name used to cached the avvm</param>
        /// <param name="vmFactory">Builder syntax (with initial name) to create the AVVM</param>
        public IAsyncValueViewModel<T> Get<T>(string name, Func<IAsyncValueViewModelBuilder<T, T>, IAsyncValueViewModelBuilder<T, T>> vmFactory) where T : class
        {
            // The name is set again after the factory so the cache key and the view model name
            // stay the same even if the factory renamed the builder.
            return FindOrCreate<T, T>(name, bld =>
            {
                var builder = vmFactory(bld);
                builder.ToResult = x => x;
                builder.Name = name;
                return builder;
            });
        }

        /// <summary>
        /// Find or create a AsyncValueViewModel
        /// </summary>
        /// <typeparam name="TSource"></typeparam>
        /// <typeparam name="TResult"></typeparam>
        /// <param name="name">Name used to cached the avvm</param>
        /// <param name="vmFactory">Builder syntax (with initial name) to create the AVVM</param>
        public IAsyncValueViewModel<TResult> Get<TSource, TResult>(string name, Func<IAsyncValueViewModelBuilder<TSource, TResult>, IAsyncValueViewModelBuilder<TSource, TResult>> vmFactory)
            where TSource : class
        {
            return FindOrCreate(name, vmFactory);
        }

        /// <summary>
        /// Find or create a AsyncValueViewModel decorator based on a AsyncValueViewModel
        /// </summary>
        /// <typeparam name="TSource"></typeparam>
        /// <typeparam name="TResult"></typeparam>
        /// <param name="name">Name used to cached the avvm</param>
        /// <param name="avvm">Source avvm to decorate</param>
        /// <param name="builder"></param>
        public IAsyncValueViewModel<TResult> GetSourceDecorator<TSource, TResult>(string name, IAsyncValueViewModel<TSource> avvm, Func<IAsyncValueViewModel<TSource>, IAsyncValueViewModel<TResult>> builder)
        {
            // The decorator is cached under its own name; a later call with the same name returns
            // the first decorator and ignores the avvm and builder passed.
            return FindOrCreate(name, () => builder(avvm));
        }

        private IAsyncValueViewModel<TResult> FindOrCreate<TSource, TResult>(string name, Func<IAsyncValueViewModelBuilder<TSource, TResult>, IAsyncValueViewModelBuilder<TSource, TResult>> vmFactory)
            where TSource : class
        {
            return FindOrCreate(name, () => Create(name, vmFactory));
        }

        /// <summary>
        /// Order matters: defaults first, then DefaultBuilder, then the caller's factory, so the
        /// caller can override both; the name and gate are applied afterwards and cannot be
        /// overridden.
        /// </summary>
        private IAsyncValueViewModel<TResult> Create<TSource, TResult>(string name, Func<IAsyncValueViewModelBuilder<TSource, TResult>, IAsyncValueViewModelBuilder<TSource, TResult>> vmFactory)
            where TSource : class
        {
            ValidateDispatcherCreation(name);

            IAsyncValueViewModelBuilder<TSource, TResult> builder = new Builder<TSource, TResult>
            {
                Schedulers = DefaultSchedulers,
                AutoFetchDelay = DefaultAutoFetch,
                AutoRefreshDelay = DefaultAutoRefresh,
                StartFromCache = DefaultStartFromCache,
                CacheOnlyMaxAge = DefaultCacheOnlyMaxAge,
                Owner = Owner
            };

            // The cast assumes DefaultBuilder returns the same builder instance it was given;
            // returning another builder type throws InvalidCastException here.
            if (DefaultBuilder != null) builder = (IAsyncValueViewModelBuilder<TSource, TResult>)DefaultBuilder(builder);

            builder = vmFactory(builder);
            builder.Name = name;

            if (Gate != null)
            {
                builder.InitGates.Add(Gate);
            }

            // Every created view model is disposed with the provider, whether or not it is cached.
            IAsyncValueViewModel<TResult> result = builder.ToSource().DisposeWith(_disposables);

            // Only register AVVM with the AVVM provider if it is registering at the vm level
            if (builder.GlobalExecutionNotification)
            {
                _registeredViewModels.OnNext(result);
            }

            return result;
        }

        private IAsyncValueViewModel<T> FindOrCreate<T>(string name, Func<IAsyncValueViewModel<T>> factory)
        {
            // The factory only runs when no entry with this name exists; a cached entry of another
            // type makes the cast throw.
            return (IAsyncValueViewModel<T>)_cache.FindOrCreate(name, () => factory());
        }

        internal class Builder<TSource, TResult> : IAsyncValueViewModelBuilder<TSource, TResult> where TSource : class
        {
            /// <summary>
            /// Collects actions registered through AppendBuild; they run once the view model is
            /// constructed in ToSource.
            /// </summary>
            private BuilderContext _context = new BuilderContext();

            public Builder()
            {
                InitGates = new List<IInitializationGate>();
                RefreshTriggerFactories = new List<RefreshTriggerRegistration>(2);
                RefreshCachePolicy = CachePolicy.RefreshElseRetrieveElseFetch;
                ShowErrorWhenValuePresent = false;
                GlobalExecutionNotification = true;

                WaitForViewLoaded = true;
            }

            #region IAsyncValueViewModelBuilder<TSource, TResult> Members

            public IAsyncValueViewModel Dependency { get; set; }
            public ISchedulers Schedulers { get; set; }
            public Func<object, IAsyncValue<TSource>> AsyncValueFactory { get; set; }
            public Func<TResult, bool> EmptyPredicate { get; set; }
            /// <summary>
            /// Wraps the untyped predicate; the argument is passed to it as an object without
            /// conversion.
            /// </summary>
            Func<object, bool> IAsyncValueViewModelBuilder.EmptyPredicate { set { EmptyPredicate = result => value(result); } }
            public Func<TSource> StartingDataSelector { get; set; }
            public bool StartingDataIsFinal { get; set; }
            public TimeSpan? AutoFetchDelay { get; set; }
            public Func<TSource, TResult> ToResult { get; set; }
            public bool StartFromCache { get; set; }
            public TimeSpan? CacheOnlyMaxAge { get; set; }
            public TimeSpan? AutoRefreshDelay { get; set; }
            public CachePolicy? FetchCommandCachePolicy { get; set; }
            public TimeSpan? FetchCommandCacheTtl { get; set; }
            public CachePolicy RefreshCachePolicy { get; set; }
            public TimeSpan? RefreshCacheTtl { get; set; }
            public bool ShowErrorWhenValuePresent { get; set; }
            public bool? WaitForViewLoaded { get; set; }
            public IList<RefreshTriggerRegistration> RefreshTriggerFactories { get; private set; }
            public ICollection<IInitializationGate> InitGates { get; private set; }
            public Action<TResult> OnRemoveValue { get; set; }
            Action<object> IAsyncValueViewModelBuilder.OnRemoveValue
            {
                get { return OnRemoveValue.SelectOrDefault<Action<TResult>, Action<object>>(generic => obj => generic((TResult)obj)); }
                set { OnRemoveValue = value == null ? null : Actions.Create<TResult>(result => value(result)); }
            }
            public string Name { get; set; }
            public ViewModelBase Owner { get; set; }

            [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Should be refactored")]
            public IAsyncValueViewModel<TResult> ToSource()
            {
                // Both checks run before anything is built, so an incomplete builder fails without
                // creating subscriptions.
                if (ToResult == null) throw new InvalidOperationException("ToResult is not set on builder");

                if (!WaitForViewLoaded.HasValue)
                {
                    throw new InvalidOperationException("WaitForViewLoaded directive must be specified. If the application was relying on Gate(null), set WaitForViewLoaded to false.");
                }

                // All init gates, including the provider's Gate, are combined into one gate shared
                // by the view model and the refresh triggers.
                IInitializationGate gate = CompositeInitializationGate.Build(InitGates.ToArray());

                IObservable<RefreshTriggerRegistration> refreshTriggerSource = null;

                AsyncValueViewModel<TSource, TResult> avvm = null;

                if (RefreshTriggerFactories.Any())
                {
                    // Defer delays calling the trigger factories until subscription, by which time
                    // avvm has been assigned below; calling them eagerly would pass null.
                    var source = Observable.Defer(() => Observable.Merge(RefreshTriggerFactories
                            .Select(registration => registration.Factory(avvm).Select(result => registration)), Schedulers.ThreadPool))
                                                    .Publish()
                                                    .RefCount();

                    // Triggers are wired only once the owner has a view, observed on the current
                    // synchronization context.
                    refreshTriggerSource = Owner.View.ToObservableWithCurrentSynchronizationContext().SelectMany(view =>
                    {
                        if (AsyncValueViewModelProvider.RefreshTriggerBufferingMode == RefreshTriggerBufferingMode.Substitution)
                        {
                            // Starts as false so triggers raised before the first Loaded event are
                            // buffered instead of executed.
                            IObservable<bool> canRefresh = Observable.Merge(
                                                                view.Loaded.Select(_ => true),
                                                                // When the view is unloaded and a refresh trigger is emitted,
                                                                // the last refresh trigger is used.
                                                                view.Unloaded.Select(_ => false),
                                                                Schedulers.ThreadPool).StartWith(Schedulers.ThreadPool, false).ReplayOneRefCount(Schedulers.ThreadPool);

                            // While unloaded, triggers are buffered and only the last one is sent
                            // on reload; while loaded, triggers pass straight through until the
                            // next Unloaded.
                            return source
                                .Buffer(canRefresh.WhereFalse(), o => canRefresh.WhereTrue())
                                .Where(sources => sources.Count > 0)
                                .Select(sources => sources.LastOrDefault())
                                .Merge(
                                    canRefresh
                                        .WhereTrue()
                                        // When a buffer ends and the last element is sent immediately
                                        // is sent, hence the explicit Merge.
                                        .SelectMany(loaded => source.TakeUntil(canRefresh.WhereFalse()))
                                );
                        }

                        // Wait for init gate to be closed refresh trigger
                        var canRefresh2 = gate.ToObservable().Select(gateStatus => gateStatus == GateStatus.Closed);

                        // In gate mode, triggers are held until the init gate reports Closed.
                        return source.GatedBuffer(canRefresh2); // Only element buffered at the moment when the gateStatus becomes closed are sent
                    });
                }

                avvm = new AsyncValueViewModel<TSource, TResult>(Name,
                                              AsyncValueFactory,
                                              Dependency,
                                              EmptyPredicate,
                                              Schedulers,
                                              StartingDataSelector,
                                              StartingDataIsFinal,
                                              AutoFetchDelay,
                                              ToResult,
                                              gate,
                                              StartFromCache,
                                              ShowErrorWhenValuePresent,
                                              CacheOnlyMaxAge,
                                              AutoRefreshDelay,
                                              FetchCommandCachePolicy,
                                              FetchCommandCacheTtl,
                                              RefreshCachePolicy,
                                              RefreshCacheTtl,
                                              OnRemoveValue,
                                              WaitForViewLoaded.Value,
                                              refreshTriggerSource);

                // Build dependencies run after the view model exists so they can reference it.
                _context.BuildDependencies();

                return avvm;
            }

            public bool GlobalExecutionNotification { get; set; }

            public void AppendBuild(Action action)
            {
                _context.AppendBuildDependency(action);
            }

            public void Build()
            {
                // Always throws; ToSource is the only way to build from this builder.
                throw new NotSupportedException("Use ToSource instead. (Legacy behavior)");
            }

            #endregion
        }

        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "Handled by _disposables")]
        public void Dispose()
        {
            // View models are disposed before the cache is cleared, so no entry outlives its
            // disposal.
            _disposables.Dispose();
            _cache.Clear();
        }

        #region Private fields

        /// <summary>
        /// Synchronized because view models may be requested from several threads.
        /// </summary>
        private readonly SynchronizedDictionary<string, IAsyncValueViewModel> _cache = new SynchronizedDictionary<string, IAsyncValueViewModel>();
        private readonly CompositeDisposable _disposables = new CompositeDisposable(4);

        #endregion

        private void ValidateDispatcherCreation(string name)
        {
            CanCreateAVVM(name);

            // Only log a warn if the ViewModel does not declare the dynamic properties
            if (AllowUIThreadCreation && Debugger.IsAttached && DesignTimeHelper.HasDispatcherAccess)
            {
                Owner.Log().WarnFormat("The AVVM is created on the Dispatcher for the {0} ViewModel. Use dynamic properties declared in the builder of the view model.", Owner.GetType().FullName);
            }
        }

        private void CanCreateAVVM(string name)
        {
            // Throws only when UI thread creation is disabled and the caller is on the dispatcher
            // thread.
            if (AllowUIThreadCreation == false && DesignTimeHelper.HasDispatcherAccess)
            {
                throw new UnauthorizedAccessException(("The AVVM {0} should not be called on the Dispatcher for {1}. " + "Use dynamic properties declared in the builder of the view model.").InvariantCultureFormat(name, Owner.GetType().FullName));
            }
        }
    }
}
