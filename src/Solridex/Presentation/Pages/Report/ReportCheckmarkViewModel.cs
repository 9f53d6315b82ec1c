/*
 * Backs a checkmark report node with one dynamic boolean, IsChecked, which starts unchecked; the
 * class defines no commands or service calls of its own.
 */
using velneNex.Umbrella;
using velneNex.Umbrella.Presentation.Light;
using Solridex.Business.Entities;
using Solridex.Business.Contracts;
namespace Solridex.Presentation.Pages.Report
{
	public class ReportCheckmarkViewModel : ReportNodeViewModelBase
	{
		public ReportCheckmarkViewModel(ReportFlow flow, SupportNodeData node) : base(flow, node)
		{
			Build(
				b => b
					.Properties(
						pb => pb
							.Attach(IsChecked, () => false)
					)
			);
		}

		public IDynamicProperty<bool> IsChecked { get { return this.GetProperty<bool>(); } }
	}
}
