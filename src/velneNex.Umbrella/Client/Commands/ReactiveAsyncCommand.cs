/*
 * Wraps an asynchronous source as a bindable command. Execute cancels any run still in flight,
 * marks the command executing and schedules ExecuteInternal on the execution scheduler. That run
 * awaits the source, passes the result to the subscriber and then to each dependency's Execute,
 * and sends failures to the error handler unless the run was cancelled. CanExecute combines a
 * predicate, the executing flag and every dependency. The constructors raise CanExecuteChanged
 * from dependency changes, a unit trigger or a bool stream. The _gate lock guards the token source
 * and executing flag shared by Execute, the end of each run and Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using velneNex.Umbrella.Events;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using System.Reactive.Disposables;

namespace velneNex.Umbrella.Client.Commands
{
	[DebuggerDisplay(@"ReactiveAsyncCommand-{_name}, executing={_isExecuting}, canex={_lastCanExecute} (for '{_lastParameter.Target})")]
	[DebuggerTypeProxy(typeof(ReactiveCommandDebuggerProxy))]
	[DebuggerDisplay("IsExecuting={IsExecuting}, CanExecute={_lastCanExecute}, CommandParameter={_lastParameter.Target}", Name = "{_name,nq}")]
	public class ReactiveAsyncCommand<TParam, TResult> : ICommand, IAsyncCommand2, INotifyPropertyChanged, IAsyncCommand3, IDisposable
	{
		private static readonly ILog Log = LogManager.GetLogger(typeof(ReactiveAsyncCommand<TParam, TResult>));

		private readonly Func<TParam, CancellationToken, Task<TResult>> _sourceGetter;
		private readonly IScheduler _scheduler;
		private readonly object _gate = new object();
		private readonly ICommand[] _dependencies;

		private readonly Action<TResult> _subscriber;
		private readonly Func<Exception, CancellationToken, Task> _onError;
		/// <summary>
		/// Held weakly so the debugging snapshots of the last error and parameter never keep those
		/// objects alive; the debugger proxy reads both.
		/// </summary>
		private readonly WeakReference _lastException = new WeakReference(null);
		private readonly WeakReference _lastParameter = new WeakReference(null);
		/// <summary>
		/// Source of the latest run; replaced on each Execute and compared by each finishing run to
		/// tell whether it is still the latest.
		/// </summary>
		private CancellationTokenSource _tokenSource;
		/// <summary>
		/// Not readonly: the bool-stream constructor swaps it on each new value, and a failed
		/// can-execute subscription swaps in one that always returns false.
		/// </summary>
		private Func<TParam, bool> _canExecute;
		private readonly Subject<bool> _isExecutingSubject = new Subject<bool>();

		private readonly string _name;
		private readonly IDisposable _subscription;
		private bool _isExecuting;
		/// <summary>
		/// Null until CanExecute first runs; kept only for the debugger.
		/// </summary>
		private bool? _lastCanExecute;
		private readonly IEventManager<EventHandler, EventArgs> _canExecuteChangedHandler;
		private readonly IEventManager<PropertyChangedEventHandler, PropertyChangedEventArgs> _propertyChangedHandler;

		public event EventHandler CanExecuteChanged
		{
			add { _canExecuteChangedHandler.Add(value); }
			remove { _canExecuteChangedHandler.Remove(value); }
		}

		public event PropertyChangedEventHandler PropertyChanged
		{
			add { _propertyChangedHandler.Add(value); }
			remove { _propertyChangedHandler.Remove(value); }
		}

		public ReactiveAsyncCommand(string name, IScheduler executionScheduler, IScheduler dispatcherScheduler,
			Func<TParam, bool> canExecute,
			Func<TParam, CancellationToken, Task<TResult>> sourceGetter,
			Action<TResult> subscriber,
			Func<Exception, CancellationToken, Task> onError,
			params ICommand[] dependencies)
		{
			_name = name;

			// The subscriber is the only delegate allowed to be null; OnNext skips it then.
			if (canExecute == null)
			{
				throw new ArgumentNullException("canExecute");
			}
			if (sourceGetter == null)
			{
				throw new ArgumentNullException("sourceGetter");
			}
			if (onError == null)
			{
				throw new ArgumentNullException("onError");
			}
			_canExecute = canExecute;
			_sourceGetter = sourceGetter;
			_dependencies = dependencies;
			_subscriber = subscriber;
			_onError = onError;

			_scheduler = executionScheduler.Validation().NotNull("executionScheduler");

			// When DisableEventThreadCapture is set, both events go through a manager bound to the
			// dispatcher scheduler, otherwise through the plain event manager; only
			// CanExecuteChanged handlers are registered with isAutoweak.
			_canExecuteChangedHandler = !CommandProvider2.DisableEventThreadCapture
				? new EventManager<EventHandler, EventArgs>(this, h => h.Invoke, isAutoweak: true)
				: new SingleSchedulerEventManager<EventHandler, EventArgs>(this, h => h.Invoke, dispatcherScheduler, isAutoweak: true);
			_propertyChangedHandler = !CommandProvider2.DisableEventThreadCapture
				? new EventManager<PropertyChangedEventHandler, PropertyChangedEventArgs>(this, h => h.Invoke)
				: new SingleSchedulerEventManager<PropertyChangedEventHandler, PropertyChangedEventArgs>(this, h => h.Invoke, dispatcherScheduler);

			// CanExecute asks every dependency, so any dependency's change is forwarded as this
			// command's change; if that stream fails, the predicate becomes always false,
			// disabling the command for good.
			if (dependencies.Any())
			{
				_subscription = dependencies
					.Select(command => command.ObserveCanExecute())
					.Merge()
					.Subscribe(_ => RaiseCanExecuteChanged(),
							   ex =>
							   {
								   _canExecute = param => false;
								   RaiseCanExecuteChanged();
								   Log.Error("Can execute subscription failed (async - dependencies).", ex);
							   });
			}
		}

		public ReactiveAsyncCommand(string name, IScheduler executionScheduler, IScheduler dispatcherScheduler,
			IObservable<Unit> raiseCanExecute,
			Func<TParam, bool> canExecute,
			Func<TParam, CancellationToken, Task<TResult>> sourceGetter,
			Action<TResult> subscriber,
			Func<Exception, CancellationToken, Task> onError,
			params ICommand[] dependencies)
			: this(name, executionScheduler, dispatcherScheduler, canExecute, sourceGetter, subscriber, onError, dependencies)
		{
			// Combined with any subscription to dependencies made by the chained constructor, so
			// both are disposed by Dispose.
			_subscription = new CompositeDisposable(_subscription ?? Disposable.Empty, raiseCanExecute
				.Subscribe(
					_ => RaiseCanExecuteChanged(),
						 ex =>
						 {
							 _canExecute = param => false;
							 RaiseCanExecuteChanged();
							 Log.Error("Can execute subscription failed (async - unit).", ex);
						 }));
		}

		public ReactiveAsyncCommand(string name, IScheduler executionScheduler, IScheduler dispatcherScheduler,
			IObservable<bool> canExecute,
			Func<TParam, CancellationToken, Task<TResult>> sourceGetter,
			Action<TResult> subscriber,
			Func<Exception, CancellationToken, Task> onError,
			params ICommand[] dependencies)
			: this(name, executionScheduler, dispatcherScheduler, _ => true, sourceGetter, subscriber, onError, dependencies)
		{
			// The predicate starts as always true; DistinctUntilChanged drops repeats and Do swaps
			// in the new value before the event fires, so handlers re-querying CanExecute see it.
			// For true, true, false the event fires twice.
			_subscription = new CompositeDisposable(_subscription ?? Disposable.Empty, canExecute
				.DistinctUntilChanged()
				.Do(value => _canExecute = _ => value)
				.Subscribe(
					_ => RaiseCanExecuteChanged(),
						 ex =>
						 {
							 _canExecute = param => false;
							 RaiseCanExecuteChanged();
							 Log.Error("Can execute subscription failed (async - bool).", ex);
						 }));
		}

		public bool IsExecuting
		{
			get { return _isExecuting; }
			private set
			{
				// Only real changes notify: the subject first, then the IsExecuting property
				// change and CanExecuteChanged, since CanExecute is false while executing.
				if (_isExecuting != value)
				{
					_isExecuting = value;
					_isExecutingSubject.OnNext(value);
					RaiseIsExecutingChanged();
				}
			}
		}

		public IObservable<bool> ObserveIsExecuting()
		{
			// A Subject does not replay, so subscribers see only later changes, not the current
			// value.
			return _isExecutingSubject;
		}

		private void RaiseCanExecuteChanged()
		{
			_canExecuteChangedHandler.Raise(() => new EventArgs());
		}

		private void RaiseIsExecutingChanged()
		{
			_propertyChangedHandler.Raise(() => new PropertyChangedEventArgs("IsExecuting"));
			RaiseCanExecuteChanged();
		}

		public bool CanExecute(object parameter)
		{
			try
			{
				bool result = false;
				// Null is evaluated as default(TParam); another type, e.g. a string for an int
				// command, yields false with a warning. Checks short-circuit: predicate, then not
				// executing, then each dependency with the raw parameter.
				if (parameter == null || parameter is TParam)
				{
					result = _canExecute(parameter != null ? (TParam)parameter : default(TParam)) && !IsExecuting && _dependencies.All(command => command.CanExecute(parameter));
				}
				else
				{
					Log.WarnFormat("Try to evaluate can execute with an invalid type parameter (Expevcted: {0}, Actual: {1})", typeof(TParam), parameter.GetType());
				}

				// For debugging purpose, capturing both the last value and parameter
				_lastCanExecute = result;
				_lastParameter.Target = parameter;

				return result;
			}
			catch (Exception ex)
			{
				// Any throw from the predicate or a dependency counts as not executable.
				Log.Error("Fail to evaluate can execute", ex);
				return false;
			}
		}

		public void Execute(object parameter)
		{
			// CanExecute is not consulted here; under the lock an unfinished earlier run is
			// cancelled and a new source becomes current.
			lock (_gate)
			{
				_lastException.Target = null;
				_lastParameter.Target = parameter;

				if (_tokenSource != null && !_tokenSource.IsCancellationRequested)
				{
					try
					{
						_tokenSource.Cancel();
					}
					catch (Exception e)
					{
						this.Log().Error("Failed to abort previous execution", e);
					}
				}
				_tokenSource = new CancellationTokenSource();
				var tokenSource = _tokenSource;
				// Set before scheduling so CanExecute turns false at once, even if the scheduler
				// runs the work later.
				IsExecuting = true;
				// The lambda uses the source captured when Execute is called, so each run keeps
				// its own source.
				_scheduler.ScheduleTask((_, __) => ExecuteInternal(parameter, tokenSource.Token, tokenSource));
			}
		}

		private async Task<Unit> ExecuteInternal(object parameter, CancellationToken ct, CancellationTokenSource currentExecutingTokenSource)
		{
			try
			{
				Exception exception = null;

				try
				{
					// A wrong parameter type reaches the error handler like a source failure, as
					// do exceptions from the subscriber or dependencies in OnNext.
					if (!(parameter == null || parameter is TParam)) { throw new InvalidCastException("Cannot cast command parameter from {1} to {0}".InvariantCultureFormat(typeof(TParam), parameter.GetType())); }
					var result = await _sourceGetter(parameter != null ? (TParam)parameter : default(TParam), ct);
					OnNext(result);
				}
				catch (Exception error)
				{
					exception = error;
				}

				// Errors of a cancelled run, such as one superseded by a newer Execute, are
				// dropped; the result above is passed on even if cancellation was requested while
				// awaiting.
				if(!ct.IsCancellationRequested && exception!=null)
				{
					_lastException.Target = exception;
					await _onError(exception, ct);
				}
			}
			catch( Exception ex )
			{
				// Reached when the error handler itself throws.
				this.Log().Error("Last chance of error catching when executing command.", ex);
			}
			finally
			{
				lock (_gate)
				{
					// Only the latest run clears the flag: run A starts, Execute starts B and
					// cancels A; when A ends _tokenSource is B's, so IsExecuting stays true until
					// B ends.
					if (currentExecutingTokenSource == _tokenSource)
					{
						IsExecuting = false;
					}
				}
			}

			return Unit.Default;
		}

		private void OnNext(TResult value)
		{
			_subscriber?.Invoke(value);
			// Each dependency is executed with the result as its parameter, after the subscriber.
			_dependencies.ForEach(d => d.Execute(value));
		}

		public void Dispose()
		{
			// Clearing IsExecuting before the event managers are disposed lets listeners get the
			// final change notifications.
			lock (_gate)
			{
				if (_tokenSource != null)
				{
					_tokenSource.Cancel();
					_tokenSource.Dispose();
				}
				IsExecuting = false;
			}

			_subscription.SafeDispose();
			_canExecuteChangedHandler.Dispose();
			_propertyChangedHandler.Dispose();
			_isExecutingSubject.Dispose();
		}

		public override string ToString()
		{
			return string.Format("ReactiveAsyncCmd({0})", _name);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public object GetDebuggerProxy()
		{
			return new ReactiveCommandDebuggerProxy(this);
		}
	}
}
