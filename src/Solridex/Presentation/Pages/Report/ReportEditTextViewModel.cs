/*
 * Backs a free-text report node with one dynamic string property, Text, seeded as an empty string;
 * this class only declares it and sets that start value.
 */
using velneNex.Umbrella;
using velneNex.Umbrella.Presentation.Light;
using Solridex.Business.Entities;
using Solridex.Business.Contracts;
namespace Solridex.Presentation.Pages.Report
{
    public class ReportEditTextViewModel : ReportNodeViewModelBase
	{
		public ReportEditTextViewModel(ReportFlow flow, SupportNodeData node) : base(flow, node)
		{
			Build(
				b => b
					.Properties(
						pb => pb
							.Attach(Text, () => "")
					)
			);
		}

		public IDynamicProperty<string> Text { get { return this.GetProperty<string>(); } }
	}
}
