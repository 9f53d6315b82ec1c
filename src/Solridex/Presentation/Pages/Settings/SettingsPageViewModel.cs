/*
 * Settings page with two bindings: the ShowEditProfile command forwards its cancellation token to
 * the activities service's edit-profile flow, and HelpCenter is attached as a browser URL
 * property.
 */
using System.Threading.Tasks;
using velneNex.Umbrella;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using Solridex.Presentation.Activities;

namespace Solridex.Presentation.Pages.Settings
{
	public class SettingsPageViewModel : ViewModelBase
	{
		public SettingsPageViewModel()
		{
			Build(
				b => b
					.Properties(
						pb => pb
							.AttachUserCommand("ShowEditProfile", ct => ShowEditProfile(ct))
							.AttachBrowserUrl("HelpCenter")
					)
			);
		}

        private async Task ShowEditProfile(System.Threading.CancellationToken ct)
        {
            await this.Activities().ShowEditProfile(ct);
        }
	}
}
