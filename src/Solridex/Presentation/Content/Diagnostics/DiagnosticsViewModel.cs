/*
 * Diagnostics view model whose builder registers no properties of its own.
 */
using velneNex.Umbrella.Presentation.Light;

namespace Solridex.Presentation.Content.Diagnostics
{
	public class DiagnosticsViewModel : ViewModelBase
	{
		public DiagnosticsViewModel()
		{
			Build(builder => builder.Properties(p => p)
			);
		}
	}
}
