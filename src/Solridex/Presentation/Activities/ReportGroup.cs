/*
 * Declares a navigation group with one report page activity, which the provider builds with a
 * required "Entity" parameter of type ReportFlow and a signed-in-user requirement. The group acts
 * as its own builder, allows a single group instance, and lists the report as its only activity.
 */
using Newtonsoft.Json;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Activities;
using velneNex.Umbrella.Presentation.Activities.Building;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Navigation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Entities;
using Solridex.Presentation.Pages.Report;
using Windows.UI.Core;

namespace Solridex.Presentation.Activities
{
	public class ReportGroup : IViewActivitiesGroup, IActivitiesGroupBuilder 
	{
		private readonly IActivityProvider _provider;

		public ReportGroup(IActivityProvider provider)
		{
			_provider = provider;
		}

		/// <summary>
		/// The group object itself is returned as the built group.
		/// </summary>
		IActivitiesGroup IActivitiesGroupBuilder.Build()
		{
			return this;
		}

		public string Name { get; set; }

		/// <summary>
		/// Internal launches validate as Valid and every other mode as Matched, whatever the
		/// request, instance or running activities.
		/// </summary>
		public async Task<InstanceValidationResult> ValidateInstance(CancellationToken ct, ViewActivityRequest request, IViewActivityInstance instance, InstanceLaunchMode launchMode, IEnumerable<IViewActivityInstance> runningActivities)
		{
			return launchMode == InstanceLaunchMode.Internal ? new InstanceValidationResult(InstanceValidity.Valid) : new InstanceValidationResult(InstanceValidity.Matched);
		}

		public void Build(IViewModelBuilder builder, ActivityInstance instance)
		{
		}

		public GroupMultiplicity Multiplicity
		{
			get { return GroupMultiplicity.Single; }
		}

		public IViewActivity Report
		{
			// The appended build step casts the activity to ViewActivity and limits it to single
			// multiplicity.
			get { return _provider.Content<ReportPageViewModel>(vb => ((IActivityBuilder)vb.WithRequiredParameter<ReportFlow>("Entity").RequiresSignedInUser()).AppendBuild(activity => ((ViewActivity)activity).Multiplicity = ActivityMultiplicity.Single), "Report"); }
		}

		public IEnumerable<ViewActivitiesGroupItem> Activities
		{
			get
			{
				// Each enumeration reads Report, so the provider is asked again every time.
				yield return new ViewActivitiesGroupItem(Report, 0);
			}
		}
	}
}
