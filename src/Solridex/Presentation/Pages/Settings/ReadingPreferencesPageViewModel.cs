/*
 * Exposes two reading settings as page properties, each bound to the same-named key in the
 * settings service, with false for AutoScrolling and ReadingMode.Scrolling for ReadingMode given
 * as defaults.
 */
using velneNex.Umbrella;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;

using Solridex.Business.Entities;
using Solridex.Business.Extensions;

namespace Solridex.Presentation.Pages.Settings
{
	public class ReadingPreferencesPageViewModel : ViewModelBase
	{
		public ReadingPreferencesPageViewModel()
		{
			Build(
				b => b
					.Properties(
						pb => pb
							.AttachSetting("AutoScrolling", this.Services().Settings, "AutoScrolling", () => false)
							.AttachSetting("ReadingMode", this.Services().Settings, "ReadingMode", () => ReadingMode.Scrolling)
					)
			);
		}
    }
}
