using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Equality;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;

namespace velneNex.Umbrella.Presentation.Activities.ViewActivities
{
	/// <summary>
	/// The registration class for View Activities.
	/// </summary>
	public class ViewActivityRegistry : IViewActivityRegistry
	{
		/// <summary>
		/// Activity identity is the upper-invariant name, so two activities whose names differ only
		/// in case count as one when deduplicating and grouping.
		/// </summary>
		private static readonly IEqualityComparer<IViewActivity> _activityComparer = FuncEqualityComparer<IViewActivity>.Create(a => a.Name.ToUpperInvariant());

		private readonly Lazy<IDictionary<string, ViewActivityInfos>> _infos;
		private readonly List<IViewActivity> _activities = new List<IViewActivity>();
		private readonly List<IViewActivitiesGroup> _groups = new List<IViewActivitiesGroup>();

		/// <summary>
		/// Creates a new instance of <see cref="ViewActivityRegistry"/>.
		/// </summary>
		public ViewActivityRegistry()
		{
			// Thread-safe lazy build: the registry is frozen on first resolve, and every later
			// Register call throws.
			_infos = new Lazy<IDictionary<string, ViewActivityInfos>>(BuildInfos, true);
		}

		/// <summary>
		/// Gets the registered activities, ordered by name. Empty until an activity has been resolved.
		/// </summary>
		public IEnumerable<ViewActivityInfos> Registrations
		{
			get
			{
				// Reading registrations must not trigger the build, otherwise inspecting the
				// registry would freeze it.
				if (!_infos.IsValueCreated)
				{
					return Enumerable.Empty<ViewActivityInfos>();
				}

				return _infos.Value.Values.OrderBy(a => a.Activity.Name, StringComparer.OrdinalIgnoreCase);
			}
		}

		/// <summary>
		/// Registers a group of activities.
		/// </summary>
		/// <param name="group">The group to register.</param>
		/// <returns>Returns this registry.</returns>
		public ViewActivityRegistry Register(IViewActivitiesGroup group)
		{
			// Explicit groups must hold only dependency-free activities; dependent activities are
			// grouped implicitly instead.
			if (group.Activities.Any(item => item.Activity.Dependencies.Any()))
			{
				throw new NotSupportedException("Cannot add a ViewsActivitiesGroup with Activities which have a Dependency.");
			}

			if (_infos.IsValueCreated)
			{
				throw new InvalidOperationException("Cannot register an activity after had resolve one");
			}

			_groups.Add(group);
			return this;
		}

		/// <summary>
		/// Registers a single activity.
		/// </summary>
		/// <param name="activity">The activity to register.</param>
		/// <returns>Returns this registry.</returns>
		public ViewActivityRegistry Register(IViewActivity activity)
		{
			if (_infos.IsValueCreated)
			{
				throw new InvalidOperationException("Cannot register an activity after had resolve one");
			}

			_activities.Add(activity);
			return this;
		}

		/// <summary>
		/// Finds an activity by its name.
		/// </summary>
		/// <param name="name">The name of the activity.</param>
		/// <returns>Returns the activity infos, or null if not found.</returns>
		public ViewActivityInfos FindActivity(string name)
		{
			ViewActivityInfos activity;
			// Missing names leave the out value null, so null is returned rather than throwing.
			// Lookup ignores case.
			_infos.Value.TryGetValue(name, out activity);
			return activity;
		}

		/// <summary>
		/// Gets the activity defined as home page.
		/// </summary>
		/// <returns>Returns the home activity infos.</returns>
		public ViewActivityInfos GetHomeActivity()
		{
			var home = _infos.Value.Values.FirstOrDefault(infos => infos.Activity.IsHome());

			if (home == null)
			{
				throw new InvalidOperationException("No activity was definied as home page.");
			}

			return home;
		}

		private IDictionary<string, ViewActivityInfos> BuildInfos()
		{
			// Activities already in an explicit group are dropped here, so the explicit group wins
			// over standalone registration. Duplicates by name are collapsed first.
			var standaloneActivities = _activities
				.Distinct(_activityComparer)
				.Except(_groups.SelectMany(g => g.Activities.Select(i => i.Activity)), _activityComparer)
				.ToArray();

			// ToDictionary throws on a duplicate name, for example the same activity in two
			// explicit groups, which fails the lazy build.
			var result = GetImplicitGroups(standaloneActivities)
				.Concat<IViewActivitiesGroup>(_groups)
				.SelectMany(group => group.Activities.Select(activity => new ViewActivityInfos(group, activity)))
				.ToDictionary(infos => infos.Activity.Name, StringComparer.OrdinalIgnoreCase);

			// Fails the build at first resolve, not at registration, when no home activity exists.
			if (result.Values.None(a => a.Activity.IsHome()))
			{
				throw new InvalidOperationException("No activity was definied as home page.");
			}

			return result;
		}

		/// <summary>
		/// Merges activities into connected sets. An activity joins every existing group that
		/// contains itself or any transitive dependency, and those groups are fused into one.
		/// </summary>
		private IEnumerable<ImplicitGroup> GetImplicitGroups(IEnumerable<IViewActivity> activities)
		{
			var groups = new List<List<IViewActivity>>();

			foreach (var activity in activities)
			{
				// Trim drops the nulls from dependencies not yet grouped; SingleOrDefault relies
				// on groups staying disjoint. Duplicate group hits are collapsed, so each group
				// appears at most once.
				var relatedGroups = activity
					.Flatten(a => a.Dependencies)
					.Select(a => groups.SingleOrDefault(g => g.Contains(a, _activityComparer)))
					.Trim()
					.Distinct()
					.ToArray();

				if (relatedGroups.Length == 0)
				{
					groups.Add(new List<IViewActivity> { activity });
				}
				else if (relatedGroups.Length == 1)
				{
					relatedGroups[0].Add(activity);
				}
				else
				{
					// Example: groups {A} and {B} both hit by C merge into {A, B, C}; the first
					// hit group survives.
					var target = relatedGroups[0];
					for (var i = 1; i < relatedGroups.Length; i++)
					{
						var other = relatedGroups[i];
						target.AddRange(other);
						groups.Remove(other);
					}
					target.Add(activity);
				}
			}

			return groups.Select(group => new ImplicitGroup(group));
		}

		private class ImplicitGroup : IViewActivitiesGroup
		{
			private readonly List<IViewActivity> _activities;

			/// <summary>
			/// Creates an implicit group of activities.
			/// </summary>
			/// <param name="activities">List of the activities.</param>
			public ImplicitGroup(List<IViewActivity> activities)
			{
				_activities = activities;

				// Distinct here uses default equality, not the name comparer.
				Activities = activities
					.Distinct()
					.Select(GetItem)
					.ToArray();

				// Sequence number keeps names unique across instances; the suffix is the
				// shallowest activity's name, with a GUID only if the group is empty.
				Name = "ImplicitGroup_{0} ({1})".InvariantCultureFormat(
					Interlocked.Increment(ref _sequenceNumder),
					Activities
						.OrderBy(a => a.Depth)
						.FirstOrDefault()
						?.Activity.Name ?? Guid.NewGuid().ToString()
				);

				// Highest requested multiplicity in the group wins, defaulting to Single.
				Multiplicity = activities.Max(a => a.GetRequestedGroupMultiplicity() ?? GroupMultiplicity.Single);
			}

			/// <summary>
			/// See <see cref="IActivitiesGroup.Name"/> for more details.
			/// </summary>
			public string Name { get; }

			/// <summary>
			/// See <see cref="IActivitiesGroup.Multiplicity"/> for more details.
			/// </summary>
			public GroupMultiplicity Multiplicity { get; }

			/// <summary>
			/// See <see cref="IViewActivitiesGroup.Activities"/> for more details.
			/// </summary>
			public IEnumerable<ViewActivitiesGroupItem> Activities { get; }

			/// <summary>
			/// See <see cref="IActivitiesGroup.ValidateInstance"/> for more details.
			/// </summary>
			public Task<InstanceValidationResult> ValidateInstance(CancellationToken ct, ViewActivityRequest request, IViewActivityInstance instance, InstanceLaunchMode launchMode, IEnumerable<IViewActivityInstance> runningActivities)
			{
				// Reuse with different parameters invalidates just the activity when the group is
				// Single, otherwise the whole group instance.
				var validity = launchMode == InstanceLaunchMode.ReuseWithDifferentParameters
						 ? Multiplicity == GroupMultiplicity.Single ? InstanceValidity.InvalidActivityInstance : InstanceValidity.InvalidGroupInstance
						 : InstanceValidity.Valid;

				return Task.FromResult(new InstanceValidationResult(validity)
				{
					LinkedActivities = _activities,
					InvalidInstances = null, // Everything always valid on this case.
				});
			}

			/// <summary>
			/// See <see cref="IViewActivitiesGroup.Build"/> for more details.
			/// </summary>
			public void Build(IViewModelBuilder builder, ActivityInstance instance)
			{ }

			private ViewActivitiesGroupItem GetItem(IViewActivity activity)
				=> new ViewActivitiesGroupItem(activity, GetDepth(activity));

			private int GetDepth(IViewActivity activity, int currentDepth = 0)
			{
				// Recursion cap of 100 levels turns a dependency cycle into an exception instead
				// of a stack overflow.
				if (currentDepth >= 100)
				{
					throw new IndexOutOfRangeException("Depth level is too high. This is probabluy because you have a circular reference in your ViewActivities.");
				}

				// Depth is the longest dependency chain: no dependencies gives the current depth,
				// e.g. A→B→C yields 2 for A.
				var res = activity.Dependencies.Select(d => GetDepth(d, currentDepth + 1)).Cast<int?>().MaxOrDefault();
				return res.HasValue ? res.Value : currentDepth;
			}

			private static int _sequenceNumder;

		}
	}
}
