/*
 * Supplies dynamic properties to a view model on demand. Names starting with "Show_" resolve to
 * cached commands that start the named activity through the controller, and "Show_Previous"
 * resolves to one that restores the previous activity instead. Names starting with "IsVisible_"
 * register a property that is fed from the controller's activity stack. Commands run their work on
 * the given scheduler and report failures to the error callback with the activity name attached.
 * Each command re-enables itself on the dispatcher it was executed from.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Activities.Prerequisites;
using velneNex.Umbrella.Presentation.Light;
using Windows.UI.ViewManagement;

namespace velneNex.Umbrella.Presentation.Activities.ViewActivities
{
	public class ViewActivityPropertiesProvider : IOnDemandDynamicPropertyProvider
	{
		public static string ShowCommandPrefix { get; } = "Show_";
		public static string StopCommandName { get; } = ShowCommandPrefix + "Previous";
		public static string IsVisiblePrefix { get; } = "IsVisible_";

		private readonly IViewActivitiesController _controller;
		private readonly ViewModelBase _viewModel;
		private readonly ActionAsync<Exception, string /* of activity */> _onError;
		private readonly IScheduler _scheduler;

		/// <summary>
		/// Keyed by the exact property name with the default case-sensitive comparer, so "Show_Foo"
		/// and "show_foo" get separate command instances.
		/// </summary>
		private readonly ConcurrentDictionary<string, ViewActivityCommand> _commands = new ConcurrentDictionary<string, ViewActivityCommand>();

		public ViewActivityPropertiesProvider(IViewActivitiesController controller, ViewModelBase targetVm, ActionAsync<Exception, string> onError, IScheduler scheduler)
		{
			_controller = controller.Validation().NotNull(nameof(controller));
			_viewModel = targetVm.Validation().NotNull(nameof(targetVm));
			_onError = onError.Validation().NotNull(nameof(onError));
			_scheduler = scheduler.Validation().NotNull(nameof(scheduler));
		}

		public bool TryGetValue(IDynamicProperties dynamicProperties, string propertyName, out object value)
		{
			// We cannot cache the dynamic properties as we cannot watch the activity stack 
			// before having its target view model instanciated ... which is scheduled in InvalidateAsync!

			// This is fragile as we cannot validate the type of property created here!

			if (propertyName.StartsWith(ShowCommandPrefix, StringComparison.OrdinalIgnoreCase))
			{
				// GetOrAdd keeps a single command per name; under contention CreateCommand may run
				// more than once, but only one result is stored.
				value = _commands.GetOrAdd(propertyName, CreateCommand);
				return true;
			}

			if (propertyName.StartsWith(IsVisiblePrefix, StringComparison.CurrentCultureIgnoreCase))
			{
				// The value itself is pushed through the registered property, so returning true
				// with a null value only signals that the name was handled.
				CreateVisibleProperty(dynamicProperties, propertyName);

				value = null;
				return true;
			}

			value = null;
			return false;
		}

		private void CreateVisibleProperty(IDynamicProperties dynamicProperties, string propertyName)
		{
			var property = dynamicProperties.Register(propertyName);
			// For example, "IsVisible_Details" yields the activity name "Details".
			var activity = propertyName.TrimStart(IsVisiblePrefix, StringComparison.OrdinalIgnoreCase);

			// Every call adds a new stack subscription that is disposed with the view model's
			// subscriptions. DistinctUntilChanged publishes only real changes of visibility.
			_controller
				.GetAndObserveStack()
				.Select(stack => stack.IsVisible(activity))
				.DistinctUntilChanged()
				.Select(isVisible => new PropertyChangedMessage(this, isVisible))
				.Subscribe(property.Value)
				.DisposeWith(_viewModel.Subscriptions);
		}

		/// <summary>
		/// Always refuses, for every name, so these properties cannot be written from outside.
		/// </summary>
		public bool TrySetValue(IDynamicProperties dynamicProperties, string propertyName, object value)
		{
			// No, we cannot set the IsVisible value manually, as this data are already defined from the stack
			return false;
		}

		private ViewActivityCommand CreateCommand(string propertyName)
		{
			// "Show_Previous" (any casing) gives a null activity, which marks the stop command;
			// "Show_Settings" gives "Settings".
			var activity = StopCommandName.Equals(propertyName, StringComparison.OrdinalIgnoreCase) ? null : propertyName.TrimStart(ShowCommandPrefix, StringComparison.OrdinalIgnoreCase);
			// Binds the activity name as the callback's string argument, leaving only the
			// exception to supply.
			var onError = _onError.CurryLast(activity);

			return new ViewActivityCommand(_controller, activity, onError, _scheduler);
		}

		private class ViewActivityCommand : ICommand
		{
			private readonly IViewActivitiesController _controller;
			private readonly string _activityName;
			private readonly ActionAsync<Exception> _onError;
			private readonly IScheduler _scheduler;
			private readonly SerialDisposable _execution = new SerialDisposable();

			/// <summary>
			/// 0 means idle and 1 means running. CompareExchange lets only one execution start at a
			/// time, and Execute calls made while one is running are ignored.
			/// </summary>
			private int _isExecuting;
			/// <summary>
			/// Resolved from the registry on the first start, then reused.
			/// </summary>
			private IViewActivity _activity;

			public event EventHandler CanExecuteChanged;

			public ViewActivityCommand(IViewActivitiesController controller, string activityName, ActionAsync<Exception> onError, IScheduler scheduler)
			{
				_controller = controller;
				_activityName = activityName;
				_onError = onError;
				_scheduler = scheduler;
			}

			public bool CanExecute(object parameter)
			{
				return _isExecuting == 0;
			}

			public void Execute(object parameter)
			{
				if (Interlocked.CompareExchange(ref _isExecuting, 1, 0) == 0)
				{
					// We call directly the controller, so we don't need to switch on the dispatcher now,
					// even if the Execute() might have been done from the UI.
					CanExecuteChanged?.Invoke(this, new EventArgs());
					// Captured on the calling thread so EndExecuting can run there later; falls
					// back to running inline when no dispatcher is present.
					var dispatcher = (IScheduler)CoreDispatcherScheduler.Current ?? Scheduler.Immediate;

					try
					{
						ActionAsync execute;
						if (_activityName == null) // This is the stop command
						{
							// Read before scheduling, because the current view depends on the
							// calling thread.
							var windowId = ApplicationView.GetForCurrentView()?.Id;
							execute = ct => RestorePrevious(ct, windowId);
						}
						else
						{
							execute = ct => StartActivity(ct, parameter);
						}

						// Assigning to the SerialDisposable disposes whatever it held before.
						_execution.Disposable = _scheduler.ScheduleTask(new Func<CancellationToken, IScheduler, Task>(async (ct, scheduler) =>
						{
							try
							{
								await execute(ct);
							}
							catch (Exception error)
							{
								this.Log().Error($"Failed to start activity '{_activityName}'", error);
								await _onError(ct, error);
							}
							finally
							{
								// Task continue in a background task, 
								// so for now we switch back to UI thread before notifying CanExecuteChanged.
								_execution.Disposable = dispatcher.Schedule(EndExecuting);
							}
						}));
					}
					catch (Exception error)
					{
						// Scheduling itself failed, so the flag is reset here instead of by the
						// finally block.
						this.Log().Fatal($"Failed to SCHEDULE to start activity '{_activityName}'", error);
						EndExecuting();
					}
				}
			}

			private void EndExecuting()
			{
				_isExecuting = 0;
				CanExecuteChanged?.Invoke(this, new EventArgs());
			}

			private async Task RestorePrevious(CancellationToken ct, int? windowId)
			{
				await _controller.RestorePrevious(ct, windowId);
			}

			private async Task StartActivity(CancellationToken ct, object parameter)
			{
				if (_activity == null)
				{
					_activity = _controller.ActivityRegistry.GetActivity(_activityName).Activity;
				}

				// The key is the name of the activity's first parameter prerequisite, or else the
				// parameter's runtime type name. For example, a string parameter with no such
				// prerequisite is stored under "String".
				var request = parameter == null
					? new ViewActivityRequest(_activityName, null)
					: new ViewActivityRequest(_activityName, new Dictionary<string, object>
					{
						{ _activity.Prerequisites.OfType<IActivityParameterPrerequisite>().FirstOrDefault()?.Name ?? parameter.GetType().Name, parameter }
					});
				await _controller.Start(ct, request);
			}
		}
	}
}
