/*
 * Stores the report flow and support node shared by all report item view models, then builds an
 * empty property set that subclasses extend with their own Build calls.
 */
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;

namespace Solridex.Presentation.Pages.Report
{
	public abstract class ReportNodeViewModelBase : ViewModelBase
	{
		public SupportNodeData Node { get; }
		public ReportFlow CurrentFlow { get; }

		protected ReportNodeViewModelBase(ReportFlow flow, SupportNodeData node)
		{
			CurrentFlow = flow;
			this.Node = node;

			//must be the last line
			this.Build(b => b
				.Properties(pb => pb));
		}
	}
}
