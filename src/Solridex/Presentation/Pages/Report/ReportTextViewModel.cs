/*
 * Wraps a text node and computes NextFlow once from the node and the current flow. It then adds
 * view activity commands to the properties set up by the base class.
 */
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Presentation.Light;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;

namespace Solridex.Presentation.Pages.Report
{
	public class ReportTextViewModel : ReportNodeViewModelBase
	{
		public ReportFlow NextFlow { get; }
		public ReportTextViewModel(ReportFlow flow, SupportNodeData node)
			: base(flow, node)
		{
			NextFlow = new ReportFlow(node, flow);
			this.Build(b => b
				.Properties(pb => pb
					.AttachViewActivityCommands()));
		}
	}
}
