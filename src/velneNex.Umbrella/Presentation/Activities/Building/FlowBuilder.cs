/*
 * Builds a linear flow of view activities in which a step's position decides which running
 * instances get dropped. AddStep records the steps in call order with a zero-based index. Build
 * hands that list to the private Flow, which keys the steps by activity. ValidateInstance drops
 * instances at or after the validated step, and also the first step at or below it that has
 * CanGoBack false, together with all earlier steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Presentation.Light;

namespace velneNex.Umbrella.Presentation.Activities.Building
{
	public class FlowBuilder : IActivitiesGroupBuilder
	{
		private readonly List<Step> _steps = new List<Step>();

		public string Name { get; set; }

		public FlowBuilder AddStep(IViewActivity activity, bool canGoBack = true)
		{
			// Index is the count before adding, so steps get 0, 1, 2 and so on in call order.
			// Adding the same activity twice makes Flow's ToDictionary throw.
			_steps.Add(new Step { Activity = activity, CanGoBack = canGoBack, Index = _steps.Count });

			return this;
		}

		IActivitiesGroup IActivitiesGroupBuilder.Build()
		{
			return new Flow(Name, _steps);
		}

		private class Step
		{
			public IViewActivity Activity { get; set; }

			public bool CanGoBack { get; set; }

			public int Index { get; set; }
		}

		private class Flow : IViewActivitiesGroup
		{
			private readonly Dictionary<IViewActivity, Step> _steps;

			public Flow(string name, List<Step> steps)
			{
				// Both collections are materialized here, so AddStep calls made after Build do not
				// change an already built flow.
				_steps = steps.ToDictionary(step => step.Activity);

				Name = name;
				Activities = steps.Select(step => new ViewActivitiesGroupItem(step.Activity, step.Index)).ToArray();
			}

			public string Name { get; }

			public GroupMultiplicity Multiplicity { get { return GroupMultiplicity.Single; } }

			public IEnumerable<ViewActivitiesGroupItem> Activities { get; }

			public async Task<InstanceValidationResult> ValidateInstance(
				CancellationToken ct,
				ViewActivityRequest request,
				IViewActivityInstance instance,
				InstanceLaunchMode launchMode,
				IEnumerable<IViewActivityInstance> runningActivities)
			{
				// Reuse with different parameters marks the instance itself invalid; every other
				// launch mode keeps it valid.
				var defaultValidation = launchMode == InstanceLaunchMode.ReuseWithDifferentParameters
					? InstanceValidity.InvalidActivityInstance
					: InstanceValidity.Valid;

				// The validated activity, and every running one looked up below, must be a step of
				// this flow, or the indexer throws KeyNotFoundException.
				var instanceStep = _steps[instance.Activity];

				// Sorted from the latest step down. Example: steps A0, B1 (CanGoBack false), C2
				// and D3, with A, B and C running and D validated, gives D, C, B, A.
				var steps = runningActivities
					.Concat(instance)
					.Select(i => new { instance = i, step = _steps[i.Activity] })
					.OrderByDescending(x => x.step.Index)
					.ToArray();

				// This prefix holds the validated step and any later ones, including other
				// instances of the same step; in the example it is just D.
				var runningStepsInvalidBefore = steps
					.TakeWhile(x => x.step.Index >= instanceStep.Index);

				// Skips down to the first entry at or below the validated index whose CanGoBack is
				// false, then keeps it and everything earlier; in the example that is B and A.
				var runningStepsInvalidAfter = steps
					.SkipWhile(x => x.step.Index > instanceStep.Index || x.step.CanGoBack);

				// Except removes the validated instance and any duplicates, so the example
				// invalidates B and A while C stays running.
				var invalidInstances = runningStepsInvalidBefore
					.Concat(runningStepsInvalidAfter)
					.Select(x => x.instance)
					.Except(new[] {instance});

				return new InstanceValidationResult(defaultValidation)
				{
					LinkedActivities = null,
					InvalidInstances = invalidInstances,
				};
			}

			public void Build(IViewModelBuilder builder, ActivityInstance instance)
			{
			}
		}
	}
}
