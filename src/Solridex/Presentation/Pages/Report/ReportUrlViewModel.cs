/*
 * Wraps a URL node and exposes a ReportUrl property along with view activity commands.
 */
using System;
using System.Linq;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Presentation.Light;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;

namespace Solridex.Presentation.Pages.Report
{
	public class ReportUrlViewModel : ReportNodeViewModelBase
	{
		public ReportUrlViewModel(ReportFlow flow, SupportNodeData node)
			: base(flow, node)
		{
			this.Build(b => b
				.Properties(pb => pb
					.Attach("ReportUrl", () => new Uri(this.Node.Extras.FirstOrDefault()?.Url))
					.AttachViewActivityCommands()));
		}
	}
}
