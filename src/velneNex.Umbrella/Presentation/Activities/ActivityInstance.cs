using velneNex.Umbrella.Extensions;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using velneNex.Umbrella.Presentation.Activities.Prerequisites;

namespace velneNex.Umbrella.Presentation.Activities
{
	/// <summary>
	/// The instance of an activity after it has been end to end successfully executed (from activity creation to activity start). 
	/// </summary>
	public class ActivityInstance : IDisposable, IServiceLocatorProvider
	{
		/// <summary>
		/// Shared sentinel returned when a prerequisite aborts; it has no activity, no parameters
		/// and no conditions, so callers should compare against it rather than read its members.
		/// </summary>
		public static ActivityInstance Aborted { get; } = new ActivityInstance();
		private readonly IServiceLocator _serviceLocator;
		private readonly IObservable<ConditionsValidationSummary> _conditions;
		private readonly IDisposable _conditionsSubscription;
		private readonly ObservableCombiner<bool> _restoreGateCombiner;

		private ActivityInstance()
		{
			Parameters = new ReadOnlyDictionary<string, object>(new Dictionary<string, object>(0));
		}

		/// <summary>
		/// A new instance of ActivityInstance
		/// </summary>
		/// <param name="conditionsScheduler">The scheduler to use to cascade the instance of the <see cref="ConditionsValidationSummary"/> across the UI.</param>
		internal ActivityInstance(IActivity activity, IServiceLocator serviceLocator, IDictionary<string, object> parameters, IEnumerable<IConditionValidator> conditions, IScheduler conditionsScheduler)
		{
			Activity = activity.Validation().NotNull("activity");
			_serviceLocator = serviceLocator.Validation().NotNull("serviceLocator");
			Parameters = new ReadOnlyDictionary<string, object>(parameters.Validation().NotNull("parameters"));
			var scheduler = conditionsScheduler.Validation().NotNull("conditionsScheduler");
			var validators = conditions.Validation().NotNull("conditions").ToArray();
			// Created before Validate runs, because Validate reads this combiner to build the
			// restore gate.
			_restoreGateCombiner = ObservableCombiner<bool>.CreateWithReplay(scheduler);

			// Connect used so if no observers are present, activity stay in Ready sate.
			var conditionsPublisher = Validate(validators, scheduler);
			_conditions = conditionsPublisher;
			// Connecting here starts validation immediately and keeps it running even with no
			// subscribers; Replay(1) then hands late subscribers the latest summary.
			_conditionsSubscription = conditionsPublisher.Connect(); // Detach
		}

		public IActivity Activity { get; }

		public ReadOnlyDictionary<string, object> Parameters { get; }

		IServiceLocator IServiceLocatorProvider.ServiceLocator => _serviceLocator;

		public IObservable<ConditionsValidationSummary> GetAndObserveConditionSummary()
		{
			return _conditions;
		}

		/// <summary>
		/// Adds a restore gate that allows user code to change the behavior of revalidation on the conditions. <para /> When the given <see cref="IObservable{Boolean}"/> emits <c>true</c>, it means the gate is open and conditions need to restore, otherwise, those 
		///  conditions must not try to restore themself.
		/// </summary>
		/// <param name="gate">Condition restore state.</param>
		public IDisposable AddConditionsRestoreGate(IObservable<bool> gate)
		{
			// Duplicate consecutive values are dropped so a gate repeating the same state does not
			// trigger another restore pass.
			return _restoreGateCombiner.Add(gate.DistinctUntilChanged());
		}

		private IConnectableObservable<ConditionsValidationSummary> Validate(IConditionValidator[] conditions, IScheduler scheduler)
		{
			// With no validators there is nothing to combine, so a single empty summary is
			// published instead of a sequence that never emits.
			if (conditions.None()) return Observable.Return(ConditionsValidationSummary.Empty, scheduler).Replay(1, scheduler);

			// Restoring is allowed only while every added gate reports true; one closed gate
			// blocks restoring for all conditions.
			var gate = _restoreGateCombiner.Select(canRestores => canRestores.AllTrue());
			// The summary stream ends after the first summary whose global state reaches Lost, and
			// that failing summary is still emitted.
			return conditions.Select(condition => condition.Validate(gate))
										 .CombineLatest()
										 .Select(validations => new ConditionsValidationSummary(validations.ToArray()))
										 .TakeWhileWithLast(summary => summary.GlobalState < ConditionValidationState.Lost)
										 .Replay(1, scheduler);
		}

		/// <summary>
		/// Disposing the combiner first stops gate changes from triggering restores before the
		/// connected validation subscription is torn down.
		/// </summary>
		public void Dispose()
		{
			// No need to revalidate activity condition anymore
			_restoreGateCombiner?.Dispose();

			// Detach preconditions
			_conditionsSubscription?.Dispose();
		}
	}
}
