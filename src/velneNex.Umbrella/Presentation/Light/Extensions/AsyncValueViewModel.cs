/*
 * View-model that turns an asynchronous data source into an observable state machine for a view.
 * ViewInitialized moves the state from NotInitialized to Initialized, reads any starting data and,
 * when an auto-fetch delay is configured, calls InvokeFetch once the initialization gate is open.
 * The Fetch command and the refresh trigger also call InvokeFetch. InvokeFetch publishes Waiting
 * or Refreshing and schedules InitFetch on the thread pool. InitFetch cancels the previous
 * subscription and routes to FetchStartingData, FetchCacheOnly or FetchGeneric, and these turn
 * each notification into a SetState call. SetState hands replaced values to the removal callback
 * and pushes the new state to _state, which FullState, State, Value and Error are built from.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Windows.Input;
using velneNex.Umbrella.Binding;
using velneNex.Umbrella.Client.Commands;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Diagnostics.Eventing;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Observables;
using velneNex.Umbrella.Services.Diagnostics;
using velneNex.Umbrella.Web.Query.Cache;
using ILog = velneNex.Umbrella.Logging.ILog;
using LogManager = velneNex.Umbrella.Logging.LogManager;

namespace velneNex.Umbrella.Presentation.Light.Extensions {
	/// <summary>
	/// TSource is constrained to reference types because a null _startingData is how the class
	/// tells that no starting data is pending.
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	[DebuggerDisplay("State='{CurrentState}', LastValue='{_value.PeekLastValue()}', Instance=#{InstanceNo}", Name = "{Name,nq}")]
	[velneNex.Umbrella.Binding.Bindable]
	[DebuggerTypeProxy(typeof (AsyncValueViewModelDebuggerProxy))]
	public sealed class AsyncValueViewModel<TSource, TResult> : IAsyncValueViewModel<TResult>, IAsyncValueViewModel, IDisposable where TSource : class {
		/// <summary>
		/// Start/stop event id pairs used with WriteEventActivity, once around building the async
		/// value and once around subscribing to it, in both FetchCacheOnly and FetchGeneric.
		/// </summary>
		public static class TraceProvider {
			public static readonly Guid Id = Guid.Parse("{057B5119-5434-4FCB-BEA5-AF5B8672DC71}");
			public const int BuildExecute_Start = 1;
			public const int BuildExecute_Stop = 2;
			public const int BuildExecute_SubscribeStart = 3;
			public const int BuildExecute_SubscribeStop = 4;
		}

		/// <summary>
		/// FetchingCounter tracks subscriptions in flight: the factory wrapper raises it on
		/// subscribe and lowers it in Finally. TotalFetchCounter is raised on every InvokeFetch
		/// call, including calls that then return because the instance is disposed.
		/// </summary>
		public const string FetchingCounter = "AVVM.Fetching";
		public const string TotalFetchCounter = "AVVM.TotalFetch";
		private static readonly IEventProvider _trace = Tracing.Get(TraceProvider.Id);
		private static readonly ILog _log = LogManager.GetLogger(typeof (AsyncValueViewModel<TSource, TResult>));
		private static long _nextInstanceNo = 1;
		private readonly string _name;
		private readonly Func<IAsyncValue<TSource>> _asyncValueFactory;
		private readonly IScheduler _fetchScheduler;
		private readonly Func<TResult, bool> _isEmptyPredicate;
		private readonly ISchedulers _schedulers;
		private readonly Func<TSource> _startingDataSelector;
		private readonly bool _startingDataIsFinal;
		private readonly TimeSpan? _autoFetchDelayOnInitialized;
		private readonly TimeSpan? _autoRefreshDelay;
		private readonly Func<TSource, TResult> _toResult;
		private readonly IInitializationGate _initGate;
		private readonly CachePolicy _fetchCommandCachePolicy;
		private readonly CachePolicy _refreshCachePolicy;
		private readonly TimeSpan? _refreshCacheTtl;
		private readonly Action<TResult> _onRemoveValue;
		/// <summary>
		/// Holds at most one live fetch subscription; giving it a new Disposable disposes the old
		/// one, which is how InitFetch cancels the previous fetch.
		/// </summary>
		private readonly SerialDisposable _currentSubscription = new SerialDisposable();
		/// <summary>
		/// Owns the state subject, the Fetch command, the refresh-trigger subscription and every
		/// scheduled fetch, so Dispose stops all of them; scheduled callbacks check IsDisposed
		/// before they act.
		/// </summary>
		private readonly CompositeDisposable _disposables = new CompositeDisposable();
		/// <summary>
		/// Set when a non-empty value arrives; InvokeFetch uses it to choose Refreshing over
		/// Waiting, and FetchGeneric uses it to decide whether an error may be hidden. It is reset
		/// only when an error is actually shown.
		/// </summary>
		private bool _gotFirstValue;
		private readonly TimeSpan? _cacheOnlyMaxAge;
		private bool _disposed;
		/// <summary>
		/// The source of every public observable; _privateState mirrors the last pushed state so
		/// the Current* properties can read it synchronously.
		/// </summary>
		private readonly ReplayOneSubject<AsyncValueState> _state;
		private readonly ISubject<Exception> _error = new Subject<Exception>();
		/// <summary>
		/// Non-null while starting data is still what the view shows; InitFetch routes to
		/// FetchStartingData for as long as it stays set.
		/// </summary>
		private TSource _startingData;
		private readonly bool _startFromCache;
		private readonly bool _showErrorWhenValuePresent;
		private bool _isRefreshTriggerSubscribed;
		/// <summary>
		/// Taken from a static counter when each instance is created and shown in the debugger
		/// display to tell instances apart.
		/// </summary>
		public readonly long InstanceNo = _nextInstanceNo++;
		private IObservable<RefreshTriggerRegistration> _refreshTrigger;

		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
		internal AsyncValueViewModel(string name,
		                             Func<object, IAsyncValue<TSource>> asyncValueFactory, IAsyncValueViewModel dependency,
		                             Func<TResult, bool> isEmptyPredicate,
		                             ISchedulers schedulers, Func<TSource> startingDataSelector, bool startingDataIsFinal,
		                             TimeSpan? autoFetchDelayOnInitialized, Func<TSource, TResult> toResult,
		                             IInitializationGate initGate, bool startFromCache,
		                             bool showErrorWhenValuePresent, TimeSpan? cacheOnlyMaxAge, TimeSpan? autoRefreshDelay, CachePolicy? fetchCommandCachePolicy, TimeSpan? fetchCommandCacheTtl, CachePolicy refreshCachePolicy, TimeSpan? refreshCacheTtl,
		                             Action<TResult> onRemoveValue, bool waitForViewLoaded,
		                             IObservable<RefreshTriggerRegistration> refreshTrigger) {
			if (asyncValueFactory == null) {
				throw new ArgumentNullException("asyncValueFactory");
			}

			// A dependency is accepted only in auto-fetch mode; a null autoFetchDelayOnInitialized
			// means manual mode, and that combination is rejected.
			if (autoFetchDelayOnInitialized == null && dependency != null) {
				throw new NotSupportedException("Manual Refresh mode with a dependency is not supported by AVVM (yet).");
			}

			_name = name ?? "Unnamed";
			_fetchScheduler = schedulers.ThreadPool;
			_isEmptyPredicate = isEmptyPredicate;
			_schedulers = schedulers;
			_startingDataSelector = startingDataSelector;
			_startingDataIsFinal = startingDataIsFinal;
			_autoFetchDelayOnInitialized = autoFetchDelayOnInitialized;
			_toResult = toResult;
			_initGate = initGate;
			_cacheOnlyMaxAge = cacheOnlyMaxAge;
			_autoRefreshDelay = autoRefreshDelay;
			_startFromCache = startFromCache;
			// When no policy is given for the Fetch command, it uses the refresh policy.
			_fetchCommandCachePolicy = fetchCommandCachePolicy ?? refreshCachePolicy;
			_refreshCachePolicy = refreshCachePolicy;
			_refreshCacheTtl = refreshCacheTtl;
			_onRemoveValue = onRemoveValue;
			_showErrorWhenValuePresent = showErrorWhenValuePresent;
			_refreshTrigger = refreshTrigger;

			// The given factory is always called with null. Each built value is wrapped so that
			// FetchingCounter rises on subscription and falls when the sequence ends or the
			// subscription is disposed.
			_asyncValueFactory = () =>
				asyncValueFactory(null)
					.DoOnSubscribe(() => Performance.Increment(FetchingCounter))
					.Finally(() => Performance.Decrement(FetchingCounter))
					.AsAsyncValue();

			_state = new ReplayOneSubject<AsyncValueState>(schedulers.ThreadPool);
			_state.DisposeWith(_disposables);
			// NotInitialized is the marker that ViewInitialized checks so that its setup runs only
			// once.
			_privateState = new AsyncValueState(AsyncValueDataState.NotInitialized, null, null);

			// Without a gate, or when the view load need not be awaited, initialization runs
			// inside the constructor; otherwise the view layer must call ViewInitialized.
			if (initGate == null || !waitForViewLoaded) {
				ViewInitialized();
			}
		}

		public AsyncValueState CurrentFullState {
			get { return _privateState; }
		}

		public AsyncValueDataState CurrentState {
			get { return _privateState.State; }
		}

		private ICommand _fetch;

		public ICommand Fetch {
			get {
				// Built lazily on first access. Its can-execute combines a gate that is open while
				// the state is not waiting with _initGate, and the command is enabled when that
				// gate reports Opened or Destroyed. The initial gate status comes from the state
				// at creation time. Execution errors go to an empty handler.
				return Lazy.Get(ref _fetch, () => {
					var command = new ReactiveAsyncCommand<object, Unit>("Fetch", _schedulers.Immediate,
						_schedulers.Dispatcher,
						CompositeInitializationGate.Build(
							FullState.Select(state => !state.State.IsWaiting()).ToGate(
								CurrentFullState.State.IsWaiting() ? GateStatus.Closed : GateStatus.Opened), _initGate).ToObservable
							().Select(state => state == GateStatus.Opened || state == GateStatus.Destroyed),
						async (_, ct) => {
							// A command run after disposal does nothing.
							if (_disposables.IsDisposed) {
								return Unit.Default;
							}

							InvokeFetch(false, _fetchCommandCachePolicy, _refreshCacheTtl);
							return Unit.Default;
						}, Actions<Unit>.Null, async (err, ct) => { });

					command.DisposeWith(_disposables);

					return command;
				});
			}
		}

		/// <summary>
		/// Runs on the fetch scheduler, called from InvokeFetch, from the CacheOnly follow-up or
		/// from auto-refresh, and decides which fetch path to take.
		/// </summary>
		private void InitFetch(CachePolicy cachePolicy, TimeSpan? cacheTtl) {
			// Two calls less than 100 ms apart are logged as errors. The first call has no
			// stopwatch yet, so it is never reported.
			if (_lastFetchWatch != null) {
				if (this.Log().IsErrorEnabled) {
					var elapsedMilliseconds = _lastFetchWatch.ElapsedMilliseconds;

					if (_lastFetchWatch.ElapsedMilliseconds < 100) {
						this.Log().ErrorFormat(
							"AVVM.{0} Fetch was invoked too fast ({1:0.00ms}). A refresh trigger probably has a ReplaySubject as its source, you may want to add a Skip(1)",
							Name, elapsedMilliseconds);
					}
				}
			}

			_lastFetchWatch = Stopwatch.StartNew();

			// Fetching must not run on the UI dispatcher; this is enforced by an exception only
			// while a debugger is attached.
			if (DesignTimeHelper.HasDispatcherAccess && System.Diagnostics.Debugger.IsAttached) {
				throw new Exception("AVVM InitFetch should not run on the dispatcher");
			}

			if (_disposables.IsDisposed) {
				return;
			}

			// Disposing the previous subscription here stops the older fetch from feeding SetState
			// while the new one runs.
			_currentSubscription.Disposable = null;

			// Starting data takes priority over the requested policy.
			if (_startingData != null) {
				// on VM initialization, we already have StartingData as a value already
				FetchStartingData(cachePolicy, cacheTtl);
				return;
			}

			if (cachePolicy == CachePolicy.CacheOnly) {
				FetchCacheOnly();
				return;
			}

			FetchGeneric(cachePolicy, cacheTtl);
		}

		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity",
			Justification = "Framework-level code")]
		private void FetchCacheOnly() {
			if (_log.IsDebugEnabled) {
				_log.DebugFormat("AVVM.{0} subscribe CacheOnly", Name);
			}

			// Before the first value, the cache read uses _cacheOnlyMaxAge as its TTL; afterwards
			// the TTL is null. A non-null ttl selects the "CacheOnly + TTL" branches below, for
			// example with _cacheOnlyMaxAge = 5 min and no value yet.
			TimeSpan? ttl = _gotFirstValue ? default (TimeSpan?) : _cacheOnlyMaxAge;

			// The transaction stays open while the async value is built and subscribed, so both
			// run under CacheOnly with this ttl.
			using (new QueryCacheTransaction(CachePolicy.CacheOnly, ttl)) {
			IAsyncValue<TSource> asyncValue;

				using (_trace.WriteEventActivity(TraceProvider.BuildExecute_Start, TraceProvider.BuildExecute_Stop,
					Name, "CacheOnly")) {
					asyncValue = _asyncValueFactory();
				}

				using (_trace.WriteEventActivity(TraceProvider.BuildExecute_SubscribeStart,
					TraceProvider.BuildExecute_SubscribeStop, Name, "CacheOnly")) {
				// ReSharper disable AccessToModifiedClosure
					_currentSubscription.Disposable = asyncValue.Select(x => _toResult(x)).Finally(delegate {
					// If we ran a CacheOnly operation with a non-empty TTL, and there was at least one element read from the
					// cache, we're done

					if (ttl != null) {
						// With a TTL and a state that IsCompleted accepts, the cache pass is final
						// and no follow-up fetch is scheduled.
						AsyncValueState state = (CurrentFullState);

						if (state.State.IsCompleted()) {
							return;
						}
					}

					// Otherwise a follow-up fetch with the refresh policy and TTL is queued on the
					// fetch scheduler.
					CachePolicy policy = _refreshCachePolicy;

					using (Performance.Measure(Name + "." + policy)) {
						Scheduler.Schedule(_fetchScheduler, delegate () { InitFetch(policy, _refreshCacheTtl); });
					}

					// If the cache pass left the state at Waiting, it drops to Initialized; the
					// Fetch command's gate then opens, even though no fetch follows from here.
					if (CurrentFullState.State == AsyncValueDataState.Waiting) {
						if (_log.IsDebugEnabled) {
							_log.DebugFormat("AVVM subscription canceled.");
						}

						// Command may now be available because of refresh, but no fetch will occur
						SetState(AsyncValueDataState.Initialized, null, null);
					}
				}).Subscribe(delegate(TResult value) {
					if (ttl != null) {
						// CacheOnly + TTL (manual or auto refresh)

						if (_isEmptyPredicate != null && _isEmptyPredicate(value)) {
							// Successful but empty. IsCacheOnlyMiss = false, we consider this a normal scenario

							SetState(AsyncValueDataState.Empty,
								new ValueContext(null, CachePolicy.CacheOnly), null);
						} else if (value != null) {
							// A cached value counts as a real value: it clears starting data and
							// enables refresh semantics for later fetches.
							_gotFirstValue = true;
							SetState(AsyncValueDataState.ValuePresent,
								new ValueContext(value, CachePolicy.CacheOnly), null);
							_startingData = null;

							// With auto-refresh, a delayed fetch is queued that first shows
							// Refreshing with the current value. It is owned by _disposables, so
							// Dispose cancels it.
							if (_autoRefreshDelay != null) {
								Scheduler.Schedule(_fetchScheduler, _autoRefreshDelay.Value, delegate () {
									SetState(AsyncValueDataState.Refreshing, CurrentFullState.ValueContext, null);

									using (Performance.Measure(Name + "." + _refreshCachePolicy)) {
										InitFetch(_refreshCachePolicy, _refreshCacheTtl);
									}
								}).DisposeWith(_disposables);
							}
						}
					} else {
						// Initial fetch from CacheOnly, no TTL, no Refresh trigger

						if (_isEmptyPredicate != null && _isEmptyPredicate(value)) {
							// UI loads normally, local cache has no data

							SetState(AsyncValueDataState.Waiting, null, null);
						} else if (value != null) {
							/* cache responses can be VERY fast wrt the UI rendering logic, so we don't want to flicker
													 * between Waiting/ValuePresent...
													 */

							_startingData = null;
							// Without a TTL the cached value is published as Refreshing, not
							// ValuePresent, because the follow-up fetch from Finally is still
							// coming.
							_gotFirstValue = true;
							SetState(AsyncValueDataState.Refreshing, new ValueContext(value, CachePolicy.CacheOnly), null);
						}
					}
				}, delegate(Exception error) {
					// A cache read error is not shown as Error; the state goes to Waiting, and
					// Finally still queues the follow-up fetch.
					this.Log().Error(Name + ".CacheOnly.Subscribe error", error);

					SetState(AsyncValueDataState.Waiting, null, null);
				}, delegate {
					// This is for the case of an empty cache + non-empty data from the service.
					// IGNORE this transition if we're re-fetching from a load of the view
					if (!_gotFirstValue && CurrentFullState.State != AsyncValueDataState.Refreshing) {
						SetState(AsyncValueDataState.Waiting, null, null);
					}
				});
				}
			}
		}

		/// <summary>
		/// Shows the starting data at once as ValuePresent under CacheOnly. Unless it is final, it
		/// then queues a real fetch with the requested policy. When it is final, _startingData is
		/// never cleared, so every later fetch comes back here and shows the same data again.
		/// </summary>
		private void FetchStartingData(CachePolicy cachePolicy, TimeSpan? cacheTtl) {
			// Skips re-pushing ValuePresent when that state is already showing.
			if (CurrentFullState.State != AsyncValueDataState.ValuePresent) {
				SetState(AsyncValueDataState.ValuePresent, new ValueContext(_startingData, CachePolicy.CacheOnly), null);
			}

			if (!_startingDataIsFinal) {
				bool nextCallIsCacheOnly = cachePolicy == CachePolicy.CacheOnly;

				// Owned by _disposables, so a dispose before it runs cancels this follow-up fetch.
				Scheduler.Schedule(_fetchScheduler, delegate () {
					// ValuePresent is transient (to smooth out transitions)
					SetState(AsyncValueDataState.Refreshing, CurrentFullState.ValueContext, null);
					// Cleared before fetching, so later InitFetch calls take the normal cache or
					// generic path.
					_startingData = null;

					// make both InitFetch calls look exactly the same in perfMonitor...
					if (nextCallIsCacheOnly) {
						// Measured under the same name that InvokeFetch uses for a CacheOnly
						// fetch.
						using (Performance.Measure(Name + ".CacheOnly")) {
							FetchCacheOnly();
						}
					} else {
						FetchGeneric(cachePolicy, cacheTtl);
					}
				}).DisposeWith(_disposables);
			}
		}

		/// <summary>
		/// Fetches with any policy other than the CacheOnly first pass and maps each result to
		/// Empty, ValuePresent or Error.
		/// </summary>
		private void FetchGeneric(CachePolicy cachePolicy, TimeSpan? cacheTtl) {
			if (_log.IsDebugEnabled) {
				_log.DebugFormat("AVVM.{0} subscribe {1}/{2}", Name, cachePolicy, cacheTtl);
			}

			using (new QueryCacheTransaction(cachePolicy, cacheTtl)) {
			IAsyncValue<TSource> asyncValue;

				using (_trace.WriteEventActivity(TraceProvider.BuildExecute_Start, TraceProvider.BuildExecute_Stop,
					Name, cachePolicy.ToString())) {
					asyncValue = _asyncValueFactory();
				}

				using (_trace.WriteEventActivity(TraceProvider.BuildExecute_SubscribeStart,
					TraceProvider.BuildExecute_SubscribeStop, Name, cachePolicy.ToString())) {
					// ReSharper disable AccessToModifiedClosure
					_currentSubscription.Disposable = asyncValue.Select(x => _toResult(x)).Finally(delegate {
						// Refresh finished, no errors occurred

						if (CurrentFullState.State == AsyncValueDataState.Refreshing) {
							if (_gotFirstValue) {
								SetState(AsyncValueDataState.ValuePresent, CurrentFullState.ValueContext, null);
							} else {
								if (_log.IsDebugEnabled) {
									_log.DebugFormat("AVVM subscription canceled ({0}).", cachePolicy);
								}

								SetState(AsyncValueDataState.Initialized, null, null);
							}
						}
					}).Subscribe(next => {
						// An empty result leaves _gotFirstValue unchanged, so an earlier value
						// still counts for later error handling.
						if (_isEmptyPredicate != null && _isEmptyPredicate(next)) {
							SetState(AsyncValueDataState.Empty, new ValueContext(null, cachePolicy), null);
						} else {
							_gotFirstValue = true;
							SetState(AsyncValueDataState.ValuePresent, new ValueContext(next, cachePolicy), null);
						}
					}, error => {
						// When a value is already shown and showErrorWhenValuePresent is false,
						// the error is hidden and ValuePresent is re-published. Otherwise the
						// value is dropped and Error is shown. The error is logged in both cases.
						if (_gotFirstValue && !_showErrorWhenValuePresent) {
							if (_log.IsDebugEnabled) {
								_log.DebugFormat("Ignoring error, displaying existing value");
							}

							SetState(AsyncValueDataState.ValuePresent, CurrentFullState.ValueContext, null);
						} else {
							_gotFirstValue = false;
							SetState(AsyncValueDataState.Error, null, error);
						}

						// unhandled exception will cause a mixed-rabbit. Log instead.
						this.Log().Error(Name + "." + cachePolicy + ".Subscribe error, state=" + CurrentState, error);
					}, delegate {
						// ReSharper restore AccessToModifiedClosure

						// This is for the case of an empty cache + non-empty data from the service.
						if (!_gotFirstValue) {
							// Completion with no value ever received means Empty, even when the
							// source emitted nothing.
							SetState(AsyncValueDataState.Empty, new ValueContext(null, cachePolicy), null);
						}
					});
				}
			}
		}

		public string Name {
			get { return _name; }
		}

		/// <summary>
		/// Because the new context holds null, SetState passes the current value to the removal
		/// callback.
		/// </summary>
		public void Clear() {
			SetState(AsyncValueDataState.Empty, new ValueContext(null, CachePolicy.CacheOnly), null);
		}

		private AsyncValueState _privateState;

		/// <summary>
		/// call only once from ViewModelBase/Attached-Property
		/// </summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity",
			Justification = "Framework-level code")]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Framework-level code")]
		public void ViewInitialized() {
			// The trigger is subscribed only once, on the thread pool. Each registration fetches
			// with its own policy and TTL, or with the refresh defaults where they are null.
			if (_refreshTrigger != null && !_isRefreshTriggerSubscribed) {
				_isRefreshTriggerSubscribed = true;
				Scheduler.Schedule(_schedulers.ThreadPool, delegate () {
					_refreshTrigger.ObserveOn(_schedulers.ThreadPool).Subscribe(r => {
						const bool onInitialization = false;
						InvokeFetch(onInitialization, r.Policy ?? _refreshCachePolicy, r.Ttl ?? _refreshCacheTtl);
					}, ex => this.Log().Error("Refresh Trigger Error", ex)).DisposeWith(_disposables);
				});
			}

			{
				// Prevents double-calls to VI
				lock (this) {
					// The lock makes the NotInitialized to Initialized step happen only once;
					// later calls return here. The trigger setup above has its own flag.
					if (CurrentFullState.State != AsyncValueDataState.NotInitialized) {
						return;
					}

					SetState(AsyncValueDataState.Initialized, null, null);
				}
			}

			// Starting data is read after the state is Initialized and before any fetch, so
			// InvokeFetch and InitFetch can see it.
			if (_startingDataSelector != null) {
				_startingData = _startingDataSelector();
			}

			// With no auto-fetch delay (manual mode) nothing is fetched here, and the view must
			// use the Fetch command or the trigger.
			void Inner() {
				if (_disposed) {
					return;
				}

				if (_autoFetchDelayOnInitialized != null) {
					const bool onInitialization = true;
					CachePolicy fetchPolicy = _startFromCache ? CachePolicy.CacheOnly : _refreshCachePolicy;
					InvokeFetch(onInitialization, fetchPolicy, _refreshCacheTtl);
				}
			}

			// When the gate is still closed, the auto-fetch waits until it opens.
			if (_initGate != null && _initGate.IsClosed()) {
				_initGate.OnOpened(() => { Inner(); });
			} else {
				Inner();
			}
		}

		/// <summary>
		/// Shared entry point for auto-fetch, the Fetch command and the refresh trigger. It picks
		/// the state to show while fetching and schedules InitFetch on the fetch scheduler.
		/// </summary>
		private void InvokeFetch(bool onInitialization, CachePolicy cachePolicy, TimeSpan? cacheTtl) {
			Performance.Increment(TotalFetchCounter);

			// Fetching is raised before the disposal check, so listeners are told even about
			// fetches that do not run.
			if (Fetching != null) {
				Fetching(this, new FetchingEventArgs(this, cachePolicy));
			}

			if (_disposed) {
				// Can happen when lots of view invalidation/reconstruction occur
				_log.DebugFormat("AVVM.{0} InvokeFetch({1}, {2}, {3}) NOT EXECUTED : avvm was disposed.", Name,
					onInitialization,
					cachePolicy, cacheTtl);
				return;
			}

			if (_log.IsDebugEnabled) {
				_log.DebugFormat("AVVM.{0} InvokeFetch({1}, {2}, {3})", Name, onInitialization, cachePolicy, cacheTtl);
			}

			AsyncValueDataState fetchingState;

			// Waiting is shown only when there is nothing to display. Example: a first auto-fetch
			// with no starting data gives Waiting; with starting data it gives Refreshing, and the
			// starting data is re-published at once under the requested policy.
			if (_gotFirstValue || _startingData != null) {
				fetchingState = AsyncValueDataState.Refreshing;

				if (_startingData != null) {
					SetState(AsyncValueDataState.Refreshing, new ValueContext(_startingData, cachePolicy), null);
				}
			} else {
				fetchingState = AsyncValueDataState.Waiting;
			}

			// Only the initialization path waits for _autoFetchDelayOnInitialized. .Value is set
			// here because onInitialization is true only when Inner has checked the delay, or on
			// re-entry from the gate.
			if (onInitialization) {
				// State = Waiting will open the InitializationGate, causing a double-fetch scenario on the first run of AVVM
				// (there may be something to do with the schedulers defined in the AVVM, but I didn't look deep enough
				//  to find out why this is the way it is).
				Scheduler.Schedule(_fetchScheduler, _autoFetchDelayOnInitialized.Value, delegate () {
					// recheck initialization gate, as a Monitor.Wait is also a Wait over initialization gate for a Cache refresh
					if (_initGate != null && _initGate.IsClosed()) {
						// A gate that has closed again makes the fetch re-enter InvokeFetch when
						// it opens, which raises Fetching and TotalFetchCounter a second time.
						_initGate.OnOpened(() => InvokeFetch(true, cachePolicy, cacheTtl));
						return;
					}

					if (_disposables.IsDisposed) {
						return;
					}

					if (_log.IsDebugEnabled) {
						_log.DebugFormat("AVVM.{0} Fetch scheduled", Name);
					}

					// Keeps the current value context, so a shown value stays visible while the
					// state changes.
					SetState(fetchingState, CurrentFullState.ValueContext, null);

					using (Performance.Measure(Name + "." + cachePolicy)) {
						InitFetch(cachePolicy, cacheTtl);
					}
				}).DisposeWith(_disposables);
			} else {
				// Trigger and command fetches are queued with no delay.
				Scheduler.Schedule(_fetchScheduler, delegate () {
					SetState(fetchingState, CurrentFullState.ValueContext, null);

					using (Performance.Measure(Name + "." + cachePolicy)) {
						InitFetch(cachePolicy, cacheTtl);
					}
				}).DisposeWith(_disposables);
			}
		}

		/// <summary>
		/// Publishes a new state and applies the rule that an equal value keeps the existing
		/// instance and context.
		/// </summary>
		private void SetState(AsyncValueDataState dataState, ValueContext valueContext, Exception error) {
			ValueContext currentContext = CurrentFullState.ValueContext;
			// Equal is decided by the Equality() helper, and sameInstance by ==.
			bool sameValue = currentContext != null && currentContext.Value.Equality().Equals(valueContext?.Value);
			bool sameInstance = CurrentFullState.ValueContext?.Value == valueContext?.Value;

			// Example: current value A and new value A2 that is equal but not the same instance.
			// A2 goes to the removal callback and the old context, with its old cache policy, is
			// kept. A different value instead sends the current one to the callback.
			if (sameValue) {
				if (!sameInstance && CurrentFullState.ValueContext.Value != null) {
					OnRemoveValue(valueContext.Value);
					valueContext = CurrentFullState.ValueContext;
				}
			} else {
				OnRemoveValue(CurrentFullState.ValueContext?.Value);
			}

			// Assigned before OnNext so subscribers that read CurrentFullState see the new state.
			_privateState = new AsyncValueState(dataState, valueContext, error);

			// OnNext can throw after disposal while a fetch is still running; that case is only
			// logged.
			try {
				_state.OnNext(_privateState);
			} catch (ObjectDisposedException e) {
				_log.Warn("AVVM state changed after disposed.", e);
				//ignore, disposal can occur while fetch process currently running
			}

			if (_log.IsDebugEnabled) {
				_log.DebugFormat("AVVM.{0} state={1}", Name, dataState);
			}
		}

		/// <summary>
		/// Called from SetState for each value that is being replaced or discarded; null is a
		/// no-op.
		/// </summary>
		private void OnRemoveValue(object removed) {
			if (removed == null) {
				return;
			}

			// The stored value always comes from TResult results or from starting data typed
			// TSource. Only values that fit TResult are passed to the callback.
			if (removed is TResult result) {
				_onRemoveValue?.Invoke(result);
			}
		}

		/// <summary>
		/// Raised from InvokeFetch on the calling thread, which may be the thread pool.
		/// </summary>
		public event EventHandler<FetchingEventArgs> Fetching;
		private Stopwatch _lastFetchWatch;

		public IObservable<AsyncValueState> FullState {
			get { return _state; }
		}

		public IObservable<AsyncValueDataState> State {
			get { return _state.Select(v => v.State); }
		}

		/// <summary>
		/// SetState reuses the previous context for equal values, so DistinctUntilChanged drops
		/// those repeats and subscribers see only real value changes.
		/// </summary>
		public IObservable<ValueContext> Value {
			get { return _state.Select(v => v.ValueContext).Trim().DistinctUntilChanged(); }
		}

		/// <summary>
		/// Built from the state stream, so an error is seen only when it is actually shown as Error
		/// and not when it is hidden behind a present value.
		/// </summary>
		public IObservable<Exception> Error {
			get { return _state.Where(v => v.State == AsyncValueDataState.Error).Select(v => v.Error); }
		}

		public bool IsDisposed {
			get { return _disposed; }
		}

		/// <summary>
		/// Setting the flag first makes InvokeFetch and queued Inner callbacks return. Subscribers
		/// receive NotInitialized, and the current value goes to the removal callback, before the
		/// subject completes and all owned work is disposed.
		/// </summary>
		public void Dispose() {
			if (_disposed) {
				return;
			}

			_disposed = true;

			if (_log.IsDebugEnabled) {
				_log.DebugFormat("Disposing AVVM");
			}

			SetState(AsyncValueDataState.NotInitialized, null, null);

			_currentSubscription.SafeDispose();

			_state.OnCompleted();
			_disposables.Dispose();
		}

		/// <summary>
		/// Example output: AVVM&lt;String&gt;[Orders] for TResult string and name "Orders".
		/// </summary>
		public override string ToString() {
			return string.Format("AVVM<{0}>[{1}]", typeof (TResult).Name, Name);
		}

		/// <summary>
		/// Gives the debugger a proxy object for inspecting this instance.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public object GetDebuggerProxy() {
			return new AsyncValueViewModelDebuggerProxy(this);
		}
	}
}
