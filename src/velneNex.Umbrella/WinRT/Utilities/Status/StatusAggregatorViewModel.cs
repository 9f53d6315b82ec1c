/*
 * Collects busy and locating states from many progress sources into two bindable flags, `IsBusy`
 * and `IsLocating`. It also turns their errors into at most one user-facing message per time
 * window. Commands, async value view models and paged collection views are picked up
 * automatically, wrapped in decorators and attached through `AddProgressSource`. Each source gets
 * its own `ProgressSourceObserver`, which adds itself to or removes itself from the busy and
 * locating dictionaries under `_lock`. The dispatcher then publishes the resulting flags. Errors
 * flow through `_errors` into the windowed pipeline built by `SubscribeToErrors`, which runs only
 * when an error output handler was supplied.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading;
using CommonServiceLocator;
using velneNex.Umbrella.Client.Commands;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions.AVVM.Paging;
using velneNex.Umbrella.Services.Contract.Diagnostics;
using Windows.Networking.Connectivity;
using Windows.UI.Xaml;
using Schedulers = velneNex.Umbrella.Concurrency.Schedulers;

namespace velneNex.Umbrella.WinRT.Utilities.Status
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Framework-level code")]
    public partial class StatusAggregatorViewModel : IStatusAggregator, IProgressSource, INotifyPropertyChanged, IDisposable, IServiceLocatorProvider
    {
        /// <summary>
        /// Shared logger for errors that get logged instead of shown and for the aggregator's own
        /// pipeline failures.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(typeof(StatusAggregatorViewModel).FullName);

        [Obsolete("Use AddBehavior with builder.GenericMessageBoxOnError()")]
        public string GenericErrorMessage { get; set; }

        [Obsolete("Use AddBehavior with builder.GenericMessageBoxOnError()")]
        public string GenericErrorTitle { get; set; }

        /// <summary>
        /// Built in the constructor from the obsolete title and message strings, so setting
        /// `GenericErrorMessage` or `GenericErrorTitle` later does not change it; `AddBehavior`
        /// replaces it when the builder carries a generic message.
        /// </summary>
        public ErrorMessageText GenericErrorText { get; set; }

        public string NoNetworkErrorMessage { get; set; }

        public string NoNetworkErrorTitle { get; set; }

        /// <summary>
        /// Used as a set of currently busy observers (values are always null); keys compare by
        /// reference, so each registered source counts once however many Busy notifications it
        /// sends.
        /// </summary>
        private readonly Dictionary<ProgressSourceObserver, object> _busyList = new Dictionary<ProgressSourceObserver, object>();
        /// <summary>
        /// Same set semantics as `_busyList`, for observers whose last state was Locating; both
        /// dictionaries are guarded by `_lock`.
        /// </summary>
        private readonly Dictionary<ProgressSourceObserver, object> _locatingList = new Dictionary<ProgressSourceObserver, object>();
        /// <summary>
        /// Merges errors from every registered source; `Dispose` completes it, which also ends the
        /// error display pipeline.
        /// </summary>
        private readonly ISubject<Exception> _errors = new Subject<Exception>();
        private readonly IScheduler _dispatcher;
        private readonly ISchedulers _schedulers;
        private readonly CompositeDisposable _subscriptions = new CompositeDisposable();
        /// <summary>
        /// Length of each error window: only the first error in a window reaches the user, so with
        /// 45 seconds a burst of ten failures yields one message.
        /// </summary>
        private TimeSpan _defaultErrorDisplayWindow = TimeSpan.FromSeconds(45);
        /// <summary>
        /// Holds the current error pipeline so `SubscribeToErrors` can tear it down before building
        /// a new one.
        /// </summary>
        private IDisposable _errorsSubscription;
        /// <summary>
        /// Set only by `AddBehavior`; while null, connected-state errors are logged and never
        /// shown.
        /// </summary>
        private ICollection<Func<Exception, ErrorMessageText>> ErrorActions { get; set; }

        /// <summary>
        /// Exception types that are logged instead of shown; matched with `IsAssignableFrom`, so
        /// derived types count too.
        /// </summary>
        private ICollection<Type> NoMessageBoxExceptions { get; set; }
        /// <summary>
        /// Maps counter keys to short display names; `SubscribeToDiagnostics` fills six entries, so
        /// `AddPerfCounter` with one of those keys throws on the duplicate.
        /// </summary>
        private readonly Dictionary<string, string> _visibleCounters = new Dictionary<string, string>();
        private readonly IPerformanceCountersService _performanceCounters;
        /// <summary>
        /// Receives message and title to show; when null, `SubscribeToErrors` builds no pipeline at
        /// all.
        /// </summary>
        private Func<string, string, IAsyncValue<Unit>> _errorOutputHandler;
        private readonly object _lock = new object();
        /// <summary>
        /// Scheduler on which sources are attached and the constructor's setup runs; defaults to
        /// `Schedulers.Default`.
        /// </summary>
        private readonly IScheduler _registerSourceScheduler;

        /// <summary>
        /// Exposes the live dictionary rather than a copy.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> PerfCounters { get { return _visibleCounters; } }

        private bool _isBusy;

        /// <summary>
        /// Only written from actions scheduled on `_dispatcher`, so change notifications are raised
        /// there.
        /// </summary>
        [global::Umbrella.Obfuscation(Exclude = true)]
        public bool IsBusy
        {
            get { return _isBusy; }

            private set
            {
                _isBusy = value;
                OnPropertyChanged("IsBusy");
            }
        }

        private bool _isLocating;

        [global::Umbrella.Obfuscation(Exclude = true)]
        public bool IsLocating
        {
            get { return _isLocating; }

            private set
            {
                _isLocating = value;
                OnPropertyChanged("IsLocating");
            }
        }

        /// <summary>
        /// Set the first time `BusyList` is read; until then busy-list changes raise no `BusyList`
        /// notification.
        /// </summary>
        private bool _busyListBound = false;
        public object[] BusyList
        {
            get
            {
                // This is used for debug purposes when we are unable to attach using the debugger. We need an output to know
                // who and why it is busy. We decided to bound only when necessary, we can not know when the UIThread would be freezed.
                _busyListBound = true;

                return GetBusyList();
            }
        }

        private string _activeWebRequestsCounter;
        public string ActiveWebRequestsCounter
        {
            get { return _activeWebRequestsCounter; }

            private set
            {
                _activeWebRequestsCounter = value;
                OnPropertyChanged("ActiveWebRequestsCounter");
            }
        }

        private string _totalWebRequestsCounter;
        public string TotalWebRequestsCounter
        {
            get { return _totalWebRequestsCounter; }

            private set
            {
                _totalWebRequestsCounter = value;
                OnPropertyChanged("TotalWebRequestsCounter");
            }
        }

        private string _requestsExceptionsCounter;
        public string WebExceptions
        {
            get { return _requestsExceptionsCounter; }

            private set
            {
                _requestsExceptionsCounter = value;
                OnPropertyChanged("WebExceptions");
            }
        }

        private string _bindingErrors;
        /// <summary>
        /// Shows the binding-failure count, e.g. "BE:3 " after three failures while counters are
        /// enabled.
        /// </summary>
        public string BindingErrors
        {
            get { return _bindingErrors; }

            private set
            {
                _bindingErrors = value;
                OnPropertyChanged("BindingErrors");
            }
        }

        private string _dynamicPropertiesBindingErrors;
        public string DynamicPropertiesBindingErrors
        {
            get { return _dynamicPropertiesBindingErrors; }

            private set
            {
                _dynamicPropertiesBindingErrors = value;
                OnPropertyChanged("DynamicPropertiesBindingErrors");
            }
        }

        private string _AVVMTotalFetch;
        public string AVVMTotalFetch
        {
            get { return _AVVMTotalFetch; }

            private set
            {
                _AVVMTotalFetch = value;
                OnPropertyChanged("AVVMTotalFetch");
            }
        }

        private string _AVVMFetching;
        public string AVVMFetching
        {
            get { return _AVVMFetching; }

            private set
            {
                _AVVMFetching = value;
                OnPropertyChanged("AVVMFetching");
            }
        }

        private string _focusedControl;
        public string FocusedControl
        {
            get { return _focusedControl; }

            set
            {
                _focusedControl = value;
                OnPropertyChanged("FocusedControl");
            }
        }

        private string _focusedControlFullPath;
        public string FocusedControlFullPath
        {
            get { return _focusedControlFullPath; }

            set
            {
                _focusedControlFullPath = value;
                OnPropertyChanged("FocusedControlFullPath");
            }
        }

        /// <summary>
        /// Takes a string snapshot under `_lock`, so callers get stable `instance/source` texts
        /// even while sources change state.
        /// </summary>
        public object[] GetBusyList()
        {
            lock (_lock)
            {
                return _busyList.Select(x => (object)x.ToString()).ToArray();
            }
        }

        /// <summary>
        /// Chains to the main constructor with `schedulers.Dispatcher` as the dispatcher; no error
        /// output handler is set, so no error pipeline is built.
        /// </summary>
        [Obsolete("Use ctor with specific dispatcher scheduler insteed of only use ISchedulers.Dispatcher")]
        public StatusAggregatorViewModel(Action<Exception> onError,
            ISchedulers schedulers,
            Umbrella.Services.Messaging.IMessagingService messagingService,
            IPerformanceCountersService performanceCounters)
            : this(schedulers.Dispatcher, schedulers, performanceCounters)
        {
        }

        /// <summary>
        /// Stores dependencies and default texts synchronously, while registration and
        /// subscriptions run later on `_registerSourceScheduler`.
        /// </summary>
        public StatusAggregatorViewModel(IScheduler dispatcher,
            ISchedulers schedulers,
            IPerformanceCountersService performanceCounters,
            IScheduler registerSourceScheduler = null, 
            bool autoRegistrationsEnabled = true)
        {
            _dispatcher = dispatcher;
            _schedulers = schedulers;
            _performanceCounters = performanceCounters;
            _registerSourceScheduler = registerSourceScheduler ?? Schedulers.Default;
            GenericErrorMessage = "A network error occured. Unable to reach the server.";
            GenericErrorTitle = "An error occured";

            // Copies the current default strings into the text used when no behavior produces a
            // message.
            GenericErrorText = new ErrorMessageText
            {
                Title = GenericErrorTitle,
                Message = GenericErrorMessage
            };

            NoNetworkErrorMessage = "This app requires a network connection, but no connection was detected.";
            NoNetworkErrorTitle = "No network connection";

            // With an immediate scheduler this runs inside the constructor, before a chaining
            // constructor has set `_errorOutputHandler`.
            _registerSourceScheduler.Schedule(() =>
            {
                if (autoRegistrationsEnabled)
                {
                    Register();
                }
                
                SubscribeToDiagnostics();
                SubscribeToErrors();
            });
        }

        /// <summary>
        /// Adds the output handler that makes errors visible; without it this behaves like the main
        /// constructor.
        /// </summary>
        public StatusAggregatorViewModel(IScheduler dispatcher,
            ISchedulers schedulers,
            Func<string, string, IAsyncValue<Unit>> errorOutputHandler,
            IPerformanceCountersService performanceCounters,
            IScheduler registerSourceScheduler = null, 
            bool autoRegistrationsEnabled = true)
            : this(dispatcher, schedulers, performanceCounters, registerSourceScheduler, autoRegistrationsEnabled)
        {
            _errorOutputHandler = errorOutputHandler;
            // Rebuilds the error pipeline now that the handler is set, because the call scheduled
            // by the chained constructor may already have run with a null handler.
            _registerSourceScheduler.Schedule(() => SubscribeToErrors());
        }

        /// <summary>
        /// Each call starts from a fresh builder and replaces all previous behavior settings rather
        /// than merging with them.
        /// </summary>
        public void AddBehavior(Func<IStatusAggregatorBuilder, IStatusAggregatorBuilder> vmFactory)
        {
            IStatusAggregatorBuilder builder = new StatusAggregatorBuilder();

            builder = vmFactory(builder);

            ErrorActions = builder.ErrorActions;
            _defaultErrorDisplayWindow = builder.DefaultErrorDisplayWindow;
            NoMessageBoxExceptions = builder.NoMessageBoxExceptions;

            // Overrides the generic fallback text only when the builder supplies one.
            builder.GenericMessage.Maybe(m => GenericErrorText = m);

            // Rebuilds the pipeline so the new window length and actions take effect; it stays
            // inert without an output handler.
            SubscribeToErrors();
        }

        /// <summary>
        /// Attachment runs on `_registerSourceScheduler`, so a source may not be tracked yet when
        /// this call returns.
        /// </summary>
        [SuppressMessage("velnenex.Usage", "NV0006:DisposeRxSubscriptions", MessageId = "System.ObservableExtensions.Subscribe<System.Exception>(System.IObservable`1<System.Exception>,System.Action`1<System.Exception>,System.Action`1<System.Exception>)")]
        public void AddProgressSource(IProgressSource source, bool mustDispose = false)
        {
            _registerSourceScheduler.Schedule(() =>
            {
                // A new observer per call, so adding the same source twice tracks it as two busy
                // entries.
                var observer = new ProgressSourceObserver(this, source);
                var stateChangedSubscription = source.StateChanged.Subscribe(observer);
                // Both a reported error and the error stream's own failure first mark the source
                // idle, so a failed source cannot keep the aggregator busy, then forward the
                // exception to the shared error subject.
                var sourceErrorsSubscription = source.Errors.Subscribe(ex => 
                {
                    observer.OnNext(ProgressState.Idle);
                    _errors.OnNext(ex);
                }, ex =>
                {
                    observer.OnNext(ProgressState.Idle);
                    _errors.OnNext(ex);
                });

                // Only with `mustDispose` are the two subscriptions tied to the aggregator's
                // lifetime and released by `Dispose`.
                if (mustDispose)
                {
                    stateChangedSubscription.DisposeWith(_subscriptions);
                    sourceErrorsSubscription.DisposeWith(_subscriptions);
                }
            });
        }

        /// <summary>
        /// Throws if the name is already present, including the six default keys once diagnostics
        /// are set up.
        /// </summary>
        public void AddPerfCounter(string name, string displayName)
        {
            _visibleCounters.Add(name, displayName);
            OnPropertyChanged("PerfCounters");
        }

        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// Lets this aggregator itself be used as a progress source: every IsBusy change maps to
        /// Busy or Idle.
        /// </summary>
        public IObservable<ProgressState> StateChanged
        {
            get
            {
                return this
                    .ObserveProperty("IsBusy")
                    .Select(_ => IsBusy ? ProgressState.Busy : ProgressState.Idle);
            }
        }

        public IObservable<Exception> Errors
        {
            get { return _errors; }
        }

        /// <summary>
        /// Completing `_errors` first lets downstream subscribers see the end before source
        /// subscriptions are released.
        /// </summary>
        public void Dispose()
        {
            _errors.OnCompleted();
            _subscriptions.Dispose();
        }

        /// <summary>
        /// Hooks only providers built with this aggregator's `_schedulers`, so several aggregators
        /// can coexist without claiming each other's commands.
        /// </summary>
        private void Register()
        {
            IObservable<IAsyncCommand2> commands = CommandProvider2Extension.CreatedProviders
                .Where(p => p.Schedulers == _schedulers)
                .SelectMany(x => x.NewRegisteredCommands);

            commands.Subscribe(x => RegisterAggregator(x), e => _log.Error(e)).DisposeWith(_subscriptions);

            var avvms = AsyncValueViewModelExtension.CreatedProviders
                .Where(p => p.DefaultSchedulers == _schedulers)
                .SelectMany(x => x.RegisteredViewModels);

            avvms.Subscribe(x => RegisterAggregator(x), e => _log.Error(e)).DisposeWith(_subscriptions);

            // The filter reads `ServiceLocator` each time a paged view appears, so the locator
            // must be assigned before views are created to be matched.
            var pagedCVs = AsyncValueViewModelPagingExtensions.NewPagedViewModels
                .Where(p => p.ServiceLocator == ServiceLocator);
            pagedCVs.Subscribe(x => RegisterAggregator(x), e => _log.Error(e)).DisposeWith(_subscriptions);           
        }

        /// <summary>
        /// Registers the default counter names and counts XAML binding failures.
        /// </summary>
        [SuppressMessage("velnenex.Usage", "NV0006:DisposeRxSubscriptions", Justification = "Fire and forget subscription")]
        private void SubscribeToDiagnostics()
        {
            _visibleCounters.Add("Http.Requests.Active", "AWR");
            _visibleCounters.Add("Http.Requests.Total", "TWR");
            _visibleCounters.Add("Http.Requests.Exceptions", "WRE");

            _visibleCounters.Add("DynamicProperties.BindingErrors", "DPBE");
            _visibleCounters.Add("AVVM.Fetching", "AVVMF");
            _visibleCounters.Add("AVVM.TotalFetch", "AVVMTF");

            // Captured by the lambdas below, so the count lives as long as the subscription and
            // increments once per reported failure.
            int bindingErrors = 0;
            // Handler add and remove run on `_dispatcher`, since
            // `Application.Current.DebugSettings` belongs to the UI; where it is missing, both are
            // silently skipped.
            Observable.FromEventPattern<Windows.UI.Xaml.BindingFailedEventHandler, Windows.UI.Xaml.BindingFailedEventArgs>(h =>
            {
                try
                {
                    var d = Windows.UI.Xaml.Application.Current.DebugSettings;
                    d.BindingFailed += h;
                }
                catch
                {
                    // Not available on Windows Phone 8. No problem, bye bye.
                }
            }, 
            _ =>
            {
                try
                {
                    var d = Windows.UI.Xaml.Application.Current.DebugSettings;
                    d.BindingFailed -= _;
                }
                catch
                {
                    // Not available on Windows Phone 8, no need to unsubscribe.
                }
            }, _dispatcher)
                .Where(_ => _performanceCounters.IsEnabled)
                .Subscribe(c => BindingErrors = "BE:{0} ".InvariantCultureFormat(++bindingErrors), ex =>
                    {
                        this.Log().Error(ex);
                    });
        }

        /// <summary>
        /// True only when the current internet connection profile reports full internet access.
        /// </summary>
        private bool IsConnected
        {
            get { return NetworkInformation.GetInternetConnectionProfile().SelectOrDefault(c => c.GetNetworkConnectivityLevel() == NetworkConnectivityLevel.InternetAccess); }
        }

        /// <summary>
        /// Safe to call repeatedly: any earlier pipeline is disposed first, so at most one is
        /// active.
        /// </summary>
        private void SubscribeToErrors()
        {
            if(_errorsSubscription != null)
            {
                _errorsSubscription.Dispose();
                _errorsSubscription = null;
            }

            // Without an output handler nothing is subscribed, so errors are neither shown nor
            // logged by this pipeline.
            if(_errorOutputHandler == null)
            {
                return;
            }

            // Windows start when the subscription is made; with 45 seconds, errors at 0 s and 10 s
            // share the first window and only the first is handled, while one at 50 s opens the
            // second and is handled too.
            _errorsSubscription =
                // Window with non overlapping windows, each beginning when its predecessor closes
                _errors.Window(_defaultErrorDisplayWindow, Schedulers.Default)
                // Get only the first exception of each window
                .SelectMany(
                    exceptions =>
                    exceptions.Take(1))
                .ObserveOn(_dispatcher)
                .SelectMany(ex =>
                {
                    // Connectivity is checked per error on the dispatcher; offline, every error
                    // becomes the no-network message, whatever its type.
                    if(IsConnected)
                    {
                        //Let's see if can process the error with one of the behaviors
                        bool isDeviceConnectedNoInternet = true;
                        // This value is overwritten when `ErrorActions` is set; when it is not,
                        // the next branch logs anyway, so it affects no result.
                        isDeviceConnectedNoInternet = (ex as WebException).SelectOrDefault(w => w.Status == WebExceptionStatus.RequestCanceled, false);

                        // `AddBehavior` sets `NoMessageBoxExceptions` together with
                        // `ErrorActions`, which this null check relies on.
                        if (ErrorActions != null)
                        {
                            isDeviceConnectedNoInternet = NoMessageBoxExceptions
                            .Any(ignoredEx => ignoredEx.IsAssignableFrom(ex.GetType()));
                        }

                        if (!isDeviceConnectedNoInternet && ErrorActions != null)
                        {
                            // Actions run in order and the first non-null text wins;
                            // `FirstOrDefault` stops the lazy `Select`, so later actions are not
                            // called.
                            var actionResult = ErrorActions.Select(action => action(ex)).FirstOrDefault(result => result != null);

                            // With no matching action, a fresh copy of the generic text is shown.
                            ErrorMessageText defaultActionResult = actionResult.SelectOrDefault(result => result, new ErrorMessageText
                            {
                                Title = GenericErrorText.Title,
                                Message = GenericErrorText.Message
                            });
                            return OutputError(defaultActionResult.Message, defaultActionResult.Title);
                        }
                        else
                        {
                            // No behavior found => log the error.
                            return AsyncValue.DeferredStart(() =>
                            {
                                _log.Error(ex);
                            }, Schedulers.Default);
                        }
                    }
                    else
                    {
                        // Goes through the same handler as other messages.
                        return OutputError(NoNetworkErrorMessage, NoNetworkErrorTitle);
                    }
                })
                .Subscribe(_ =>
                {
                }, ex =>
                {
                    // After this Rx `OnError` the pipeline is finished, so later errors are not
                    // handled until `SubscribeToErrors` runs again.
                    this.Log().Error(ex);
                });
        }

        /// <summary>
        /// Used for every displayed message, not only the network one; returns a completed unit
        /// value when no handler exists, so the `SelectMany` above still gets an inner sequence.
        /// </summary>
        private IAsyncValue<Unit> OutputError(string noNetworkErrorMessage, string noNetworkErrorTitle)
        {
            if (_errorOutputHandler != null)
            {
                return _errorOutputHandler(noNetworkErrorMessage, noNetworkErrorTitle);
            }
            else
            {
                IAsyncValue<Unit> vi = AsyncValue.ReturnUnit(Schedulers.Default);
                return vi;
            }
        }

        /// <summary>
        /// Each overload wraps its object in a decorator that presents it as an `IProgressSource`
        /// and registers it without `mustDispose`.
        /// </summary>
        private void RegisterAggregator(IAsyncPagingCollectionView view)
        {
            var wrapper = new PagedViewModelProgressSourceDecorator(view);
            AddProgressSource(wrapper);
        }

        private void RegisterAggregator(IAsyncValueViewModel avvm)
        {
            // AVVM by default have busy state (Request/fetching)
            var wrapper = new AsyncValueViewModelProgressSourceDecorator(avvm, ProgressState.Busy);
            AddProgressSource(wrapper);
        }

        private void RegisterAggregator(IAsyncCommand2 command)
        {
            var wrapper = new CommandProgressSourceDecorator(command);
            AddProgressSource(wrapper);
        }

        /// <summary>
        /// Reading `IsBusy` here happens off the dispatcher, inside the lock.
        /// </summary>
        private void RemoveFromBusyList(ProgressSourceObserver progressSourceObserver)
        {
            lock (_lock)
            {
                // Skips work for the common Idle notifications when nothing is busy.
                if (!_busyList.Any() && !IsBusy)
                {
                    return;
                }

                // An observer that was never busy changes nothing, so Idle from an idle source
                // schedules no update.
                if (!_busyList.Remove(progressSourceObserver))
                {
                    return;
                }

                // Computed under the lock and handed to the dispatcher by value, so the flag
                // reflects the list at removal time even if it changes before the action runs.
                var isBusy = _busyList.Any();
                this.Log().Debug("Removed from busy list: " + progressSourceObserver);
                if (isBusy)
                {
                    this.Log().Debug("Remaining in busy list: " + string.Join(", ", GetBusyList()));
                }
                // Property changes are raised on the dispatcher, keeping `PropertyChanged` on the
                // UI thread.
                _dispatcher.Schedule(() =>
                {
                    IsBusy = isBusy;
                    if (_busyListBound) OnPropertyChanged("BusyList");

                });
            }
        }

        /// <summary>
        /// Duplicate Busy notifications from one observer are ignored.
        /// </summary>
        private void AddToBusyList(ProgressSourceObserver progressSourceObserver)
        {
            lock (_lock)
            {
                if (_busyList.ContainsKey(progressSourceObserver))
                {
                    return;
                }

                _busyList.Add(progressSourceObserver, null);
                this.Log().Debug("Added to busy list: " + progressSourceObserver);
                // Each add schedules its own update; with adds and removes racing, the last
                // scheduled action decides the final value.
                _dispatcher.Schedule(() =>
                {
                    IsBusy = true;
                    if (_busyListBound) OnPropertyChanged("BusyList");
                });
            }
        }

        /// <summary>
        /// Unlike the busy variant, the removal result is not checked, so an update is scheduled
        /// whenever anything is locating.
        /// </summary>
        private void RemoveFromLocatingList(ProgressSourceObserver progressSourceObserver)
        {
            lock (_lock)
            {
                if (!_locatingList.Any() && !IsLocating)
                {
                    return;
                }

                _locatingList.Remove(progressSourceObserver);
                var isLocating = _locatingList.Any();
                _dispatcher.Schedule(() => IsLocating = isLocating);
            }
        }

        private void AddToLocatingList(ProgressSourceObserver progressSourceObserver)
        {
            lock (_lock)
            {
                if (_locatingList.ContainsKey(progressSourceObserver))
                {
                    return;
                }

                _locatingList.Add(progressSourceObserver, null);
                _dispatcher.Schedule(() => IsLocating = true);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Translates one source's states into list membership: Busy joins the busy list, Locating
        /// joins the locating list, and any other state leaves both.
        /// </summary>
        class ProgressSourceObserver : IObserver<ProgressState>
        {
            /// <summary>
            /// `Interlocked.Increment` returns the new value, so the first observer gets number 2.
            /// </summary>
            private static int _next = 1;

            private readonly string _sourceName;
            private readonly int _instanceNo;

            public ProgressSourceObserver(StatusAggregatorViewModel parent, IProgressSource source)
            {
                Parent = parent;
                _sourceName = source.ToString();
                _instanceNo = Interlocked.Increment(ref _next);
            }

            public StatusAggregatorViewModel Parent { get; private set; }

            /// <summary>
            /// Each state both adds to one list and removes from the other, so moving from Busy to
            /// Locating leaves the source only in the locating list.
            /// </summary>
            public void OnNext(ProgressState value)
            {
                if (value == ProgressState.Busy)
                {
                    Parent.AddToBusyList(this);
                }
                else
                {
                    Parent.RemoveFromBusyList(this);
                }

                if (value == ProgressState.Locating)
                {
                    Parent.AddToLocatingList(this);
                }
                else
                {
                    Parent.RemoveFromLocatingList(this);
                }
            }

            /// <summary>
            /// A failing or finished state stream counts as Idle, so the source leaves both lists.
            /// </summary>
            public void OnError(Exception exception)
            {
                OnCompleted();
            }

            public void OnCompleted()
            {
                OnNext(ProgressState.Idle);
            }

            /// <summary>
            /// Produces texts such as "2/source", which appear in the busy list and debug logs.
            /// </summary>
            public override string ToString()
            {
                return _instanceNo + "/" + _sourceName;
            }
        }


        /// <summary>
        /// Used only by `Register` to decide which paged views belong to this aggregator.
        /// </summary>
        public IServiceLocator ServiceLocator { get; set; }
    }
}
