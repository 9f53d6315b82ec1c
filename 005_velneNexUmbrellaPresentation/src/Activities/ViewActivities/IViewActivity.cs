using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Presentation.Light;

namespace velneNex.Umbrella.Presentation.Activities.ViewActivities
{
	/// <summary>
	/// Why an instance is being activated: explicitly, as the default screen for its view, or only
	/// because another screen depends on it.
	/// </summary>
	public enum InstanceActivationMode
	{
		Requested, // When an instance has explicitly been requested to be created / activated.
		View, // When an instance is the default mode to be activated when its linked view is requested to be shown.
		Dependency, // When an instance view is request to be displayed only because it's a dependency for an other view.
	}

	public enum InstanceLaunchMode
	{
		New,
		Reuse,
		ReuseWithDifferentParameters,
	}
	
	/// <summary>
	/// Flags, so any mix of these states can be set at once, for example Primary | Visible.
	/// </summary>
	[Flags]
	public enum LayoutedState
	{
		Primary = 1 << 0,
		Visible = 1 << 1,

		Locked = 1 << 2,
		Obfuscated = 1 << 3,
	}

	public enum InstanceValidity
	{
		Valid,
		InvalidActivityInstance,
		InvalidGroupInstance,
	}

	public enum ActivityMultiplicity
	{
		Single,
		Multiple,
	}

	/// <summary>
	/// Multiple is given as 2 rather than 1 on purpose. Code that compares the raw numbers must
	/// keep this value.
	/// </summary>
	public enum GroupMultiplicity
	{
		Single,
		Multiple = 2,
	}

	public interface IViewActivity : IActivity
	{
		ActivityMultiplicity Multiplicity { get; }

		Type ViewModel { get; }

		/// <summary>
		/// Screens that have to be shown together with this one.
		/// </summary>
		IEnumerable<IViewActivity> Dependencies { get; }
	}

	public interface IViewActivitiesGroup : IActivitiesGroup
	{
		GroupMultiplicity Multiplicity { get; }

		IEnumerable<ViewActivitiesGroupItem> Activities { get; }

		/// <summary>
		/// Decides whether an instance can be used, and which running instances are dropped, given
		/// how it is being launched.
		/// </summary>
		Task<InstanceValidationResult> ValidateInstance(
			CancellationToken ct,
			ViewActivityRequest request,
			IViewActivityInstance instance,
			InstanceLaunchMode launchMode,
			IEnumerable<IViewActivityInstance> runningActivities);

		void Build(IViewModelBuilder builder, ActivityInstance instance);
	}
}
