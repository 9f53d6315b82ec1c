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
		All, // When any instance will do: the existing ones first, then a new one.
		Existing, // When the existing instances are tried first, a new one being created only once they are all passed by.
		Instantiate, // When the most recent instance is wanted, a new one being created if there is none.
	}

	public enum InstanceLaunchMode
	{
		New,
		Reuse,
		ReuseWithDifferentParameters,
		SameParametersFound = Reuse,
		DifferentParametersFound = ReuseWithDifferentParameters,
		Internal,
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
		Destroying = 1 << 4,

		// Names given by the layouts (what they do to the view) for the states above.
		Focused = Primary,
		Presented = Visible,
		Layouted = Visible,
		Loaded = Visible,
		Rendered = Visible,
		Unloaded = Destroying,

		// Names read by the layout instances and the view activities.
		IsVisible = Visible,
		IsPrimaryVisible = Primary | Visible,
		IsNotActive = Destroying,
	}

	public enum InstanceValidity
	{
		Valid,
		InvalidActivityInstance,
		InvalidGroupInstance,
		Matched = Valid,
		Invalid = InvalidActivityInstance,
		Abort = InvalidGroupInstance,
	}

	public enum ActivityMultiplicity
	{
		Single,
		Multiple,
		SingleInstancePerGroup = Single,
		MultipleInstancesPerGroup = Multiple,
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
