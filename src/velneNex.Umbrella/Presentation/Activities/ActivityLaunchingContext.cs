using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Patterns;
using CommonServiceLocator;
using System.Collections.Generic;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Patterns;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using velneNex.Umbrella.Presentation.Activities.Prerequisites;

namespace velneNex.Umbrella.Presentation.Activities
{
    /// <summary>
    /// The runtime context of the currently processing activity.
    /// </summary>
	public class ActivityLaunchingContext : IServiceLocatorProvider
	{
		/// <summary>
		/// Filled by prerequisites while the launch runs; the collected list is passed to the
		/// instance in Complete.
		/// </summary>
		private readonly List<IConditionValidator> _conditions = new List<IConditionValidator>();
		public ActivityLaunchingContext(IActivityLauncher launcher, IServiceLocator serviceLocator, IActivity activity, IEnumerable<KeyValuePair<string, object>> parameters = null)
		{
			Activity = activity;
			Launcher = launcher;
			ServiceLocator = serviceLocator;
			// A null parameter set becomes an empty dictionary, and keys are matched
			// case-insensitively, so a duplicate key differing only in case throws here.
			Parameters = parameters.Safe().ToDictionary(kvp => kvp.Key, kvp => kvp.Value, StringComparer.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Current activity being processed. Used by sub-prerequisites to register sub-prerequisite used.
		/// </summary>
		public IActivity Activity { get; }

		public IActivityLauncher Launcher { get; }

		public IServiceLocator ServiceLocator { get; }

		/// <summary>
		/// Parameters sent to activity when it was requested.
		/// </summary>
		public IDictionary<string, object> Parameters { get; }

		/// <summary>
		/// Registers a new condition (Usually called by the <see cref="IActivityPrerequisite"/>).
		/// </summary>
		public void AddCondition(IConditionValidator validator)
		{
			_conditions.Add(validator);
		}

		/// <summary>
		/// Must be called once all <c>Start</c> has been called on all prerequisites.
		/// </summary>
		/// <param name="instanceScheduler">The scheduler to use to cascade the instance of the <see cref="ConditionsValidationSummary"/> across the UI.</param>
		public ActivityInstance Complete(IScheduler instanceScheduler)
		{
			// Calling this before every prerequisite has run would leave out conditions that later
			// prerequisites would have added.
			return new ActivityInstance(Activity, ServiceLocator, Parameters, _conditions, instanceScheduler);
		}
	}
}
