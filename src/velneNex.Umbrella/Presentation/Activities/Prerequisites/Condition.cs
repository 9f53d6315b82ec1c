using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using CommonServiceLocator;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Patterns;
using velneNex.Umbrella.Concurrency;
using PresentationActivities = velneNex.Umbrella.Presentation.Activities;

namespace velneNex.Umbrella.Presentation.Activities.Prerequisites
{
	/// <summary>
	/// Defines a conditional activity execution prerequisite.
	/// </summary>
	public sealed class Condition : PresentationActivities.Prerequisites.IActivityConditionPrerequisite
	{
		private readonly FuncAsync<IActivity, IServiceLocator, bool> _isSatisfied;
		private readonly Func<IServiceLocator, IObservable<bool>> _getAndObserveIsSatisfied;
		private readonly FuncAsync<IServiceLocator, PrerequisiteResult> _acquire;
		private readonly Func<IServiceLocator, Validator> _getValidator;

		/// <summary>
		/// Creates a new instance of <see cref="Condition"/>.
		/// </summary>
		/// <param name="name">The name of the condition.</param>
		/// <param name="isSatisfied">The function that checks if the condition is satisfied.</param>
		/// <param name="getAndObserveIsSatisfied">The function that gets an observable for the dynamic evaluation of the condition.</param>
		/// <param name="acquire">Function to prepare the prerequisites before activity execution.</param>
		public Condition(string name, FuncAsync<IActivity, IServiceLocator, bool> isSatisfied, Func<IServiceLocator, IObservable<bool>> getAndObserveIsSatisfied, FuncAsync<IServiceLocator, PrerequisiteResult> acquire)
		{
			Name = name;
			_isSatisfied = isSatisfied;
			_getAndObserveIsSatisfied = getAndObserveIsSatisfied;
			// Acquisition is invoked under a lock, so the launch path and the validator's restore
			// attempt never run it concurrently.
			_acquire = acquire?.LockInvocation();
			// Memoized per service locator, so repeated launches with the same locator share one
			// validator and one replayed result stream.
			_getValidator = Funcs.Create<IServiceLocator, Validator>(GetValidatorCore).AsLockedMemoized();
		}

		/// <summary>
		/// Creates a new instance of <see cref="Condition"/>.
		/// </summary>
		/// <param name="name">The name of the condition.</param>
		/// <param name="isSatisfied">The function that checks if the condition is satisfied.</param>
		/// <param name="acquire">Optional function to prepare the prerequisites before activity execution.</param>
		public Condition(string name, FuncAsync<IActivity, IServiceLocator, bool> isSatisfied, FuncAsync<IServiceLocator, PrerequisiteResult> acquire = null) 
			: this(name, isSatisfied, null, acquire)
		{
		}

		/// <summary>
		/// Creates a new instance of <see cref="Condition"/>.
		/// </summary>
		/// <param name="name">The name of the condition.</param>
		/// <param name="getAndObserveIsSatisfied">The function that gets an observable for the dynamic evaluation of the condition.</param>
		/// <param name="acquire">Optional function to prepare the prerequisites before activity execution.</param>
		public Condition(string name, Func<IServiceLocator, IObservable<bool>> getAndObserveIsSatisfied, FuncAsync<IServiceLocator, PrerequisiteResult> acquire = null)
			: this(name, (ct, _, svc) => getAndObserveIsSatisfied(svc).FirstAsync(ct), getAndObserveIsSatisfied, acquire)
		{
		}

		/// <summary>
		/// Gets the name of the condition.
		/// </summary>
		public string Name { get; }

		/// <summary>
		/// Evaluates the condition prerequisites
		/// </summary>
		/// <param name="ct">Cancellation token</param>
		/// <param name="context">The activity launching context.</param>
		/// <returns>A <see cref="Task{T}"/>, which returns a prerequiste result when invoked.</returns>
		public async Task<PrerequisiteResult> Invoke(CancellationToken ct, ActivityLaunchingContext context)
		{
			if (_getAndObserveIsSatisfied != null)
			{
				// Only observable conditions register a validator, so plain async checks are
				// evaluated once at launch and never watched afterwards.
				context.AddCondition(_getValidator(context.ServiceLocator));
			}

			var isSatisfied = await _isSatisfied(ct, context.Activity, context.ServiceLocator);
			if (isSatisfied)
			{
				return PrerequisiteResult.Completed;
			}

			if (_acquire == null)
			{
				// Without an acquire function an unsatisfied condition cannot be restored, so
				// launching fails.
				throw new InvalidOperationException($"Condition '{Name}' is not satisfied.");
			}

			return await _acquire(ct, context.ServiceLocator);
		}

		private Validator GetValidatorCore(IServiceLocator serviceLocator) => new Validator(this, serviceLocator, Schedulers.Default);

		private class Validator : PresentationActivities.Prerequisites.IConditionValidator
		{
			private readonly Condition _condition;
			private readonly IServiceLocator _serviceLocator;
			private readonly IScheduler _scheduler;
			private readonly IObservable<ConditionValidationResult> _result;
			private readonly ObservableCombiner<bool> _canRestoreCombiner;
			private bool _isKeepingValidationResultAlive;

			public Validator(
				Condition condition,
				IServiceLocator serviceLocator,
				IScheduler scheduler)
			{
				_condition = condition;
				_serviceLocator = serviceLocator;
				_scheduler = scheduler;

				_canRestoreCombiner = ObservableCombiner<bool>.CreateWithReplay(scheduler);
				_result = BuildResult();
			}

			/// <summary>
			/// Each subscriber's can-restore source stays in the combiner only while its
			/// subscription lives; disposing removes it.
			/// </summary>
			public IObservable<ConditionValidationResult> Validate(IObservable<bool> getAndObserveCanRestore)
				=> Observable.Using(
					() => _canRestoreCombiner.Add(getAndObserveCanRestore),
					_ => _result
				);

			private IObservable<ConditionValidationResult> BuildResult()
				=> _condition._getAndObserveIsSatisfied(_serviceLocator)
					.DistinctUntilChanged()
					.Materialize()
					.SelectManyDisposePrevious(TryRestore)
					.DistinctUntilChanged()
					.Concat(Observable.Return(new ConditionValidationResult(_condition.Name, ConditionValidationState.Lost), Schedulers.Default))
					.CatchAndLog(_ => $"Condition '{_condition.Name}' failed", () => new ConditionValidationResult(_condition.Name, ConditionValidationState.Lost), _scheduler)
					.LogInfo(this.Log(), $"Condition '{_condition.Name}'")
					.ReplayOneRefCount(_scheduler)
					.DoOnSubscribe(KeepValidationResultAlive);

			private IObservable<ConditionValidationResult> TryRestore(Notification<bool> isSatisfied)
				=> Observable.Create<ConditionValidationResult>(
					async (observer, ct) =>
					{
						switch (isSatisfied.Kind)
						{
							case NotificationKind.OnError:
							// An error or completion of the source means the condition can no
							// longer be observed, so it is reported as Lost.
							case NotificationKind.OnCompleted:
								{
									observer.OnNext(
										new ConditionValidationResult(_condition.Name, ConditionValidationState.Lost)
									);
									break;
								}

							case NotificationKind.OnNext:
								{
									if (isSatisfied.Value)
									{
										observer.OnNext(
											new ConditionValidationResult(_condition.Name, ConditionValidationState.Satisfied)
										);
										break;
									}

									// With no acquire function a false value is final, so Lost is
									// reported without a Validating step.
									if (_condition._acquire == null)
									{
										observer.OnNext(
											new ConditionValidationResult(_condition.Name, ConditionValidationState.Lost)
										);
										break;
									}

									observer.OnNext(
										new ConditionValidationResult(_condition.Name, ConditionValidationState.Validating)
									);

									ConditionValidationState result;
									try
									{
										// Waits until at least one registered can-restore source
										// reports true, or until none are registered; an empty set
										// counts as allowed.
										await _canRestoreCombiner.Where(canRestores => canRestores.AnyTrueOrDefault(true)).FirstAsync(ct);
										var acquireResult = await _condition._acquire(ct, _serviceLocator);

										// Any acquire result other than Completed is treated as
										// Lost.
										result = acquireResult == PrerequisiteResult.Completed
											? ConditionValidationState.Satisfied
											: ConditionValidationState.Lost;
									}
									catch (OperationCanceledException)
									{
										// A cancelled restore emits nothing more and does not
										// complete; the newer notification that caused the
										// cancellation takes over.
										return;
									}
									catch (Exception e)
									{
										this.Log().Error($"An exception was thrown while restoring condition '{_condition.Name}'. Mark it as Lost.", e);
										result = ConditionValidationState.Lost;
									}

									observer.OnNext(new ConditionValidationResult(_condition.Name, result));

									break;
								}
						}

						observer.OnCompleted();
					});

			/// <summary>
			/// Runs on the first subscription only and then holds a permanent subscription, so the
			/// replayed result is never torn down by ref-count dropping to zero.
			/// </summary>
			private void KeepValidationResultAlive()
			{
				if (_isKeepingValidationResultAlive)
				{
					return;
				}

				_isKeepingValidationResultAlive = true;

				_result
					.Subscribe(
						_ => { },
						e => this.Log().Error("Error during subscription of ValidationResult.", e)
					)
					.DisposeWith(new CompositeDisposable());
			}
		}
	}
}
