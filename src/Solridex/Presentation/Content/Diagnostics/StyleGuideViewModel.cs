/*
 * Style guide view model exposing StyleGuideVersion and ProjectVersion, each read from the app's
 * resource service.
 */
using velneNex.Umbrella.Presentation.Light;

namespace Solridex.Presentation.Content.Diagnostics
{
	public class StyleGuideViewModel : ViewModelBase
	{
		public StyleGuideViewModel()
		{
			Build(builder => builder.Properties(pb => pb
				.Attach("StyleGuideVersion", () => this.Services().Resources.Get("StyleGuideVersion"))
				.Attach("ProjectVersion", () => this.Services().Resources.Get("ProjectVersion"))
			)
			);
		}
	}
}
