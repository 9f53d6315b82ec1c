/*
 * Lists the available story licenses for the user to choose from, and ends the picker activity
 * with the kind of the license chosen. Each license is wrapped in a SelectableItem, flagged when
 * its kind matches the "StoryLicense" parameter passed to the page. Picking a license with a
 * description first shows that description in a message, and the activity completes only for one
 * message result. A license without a description completes the activity at once.
 */
using System.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using ApplicationFramework.Presentation;
using CommonServiceLocator;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using velneNex.Umbrella.Presentation.Messaging;
using velneNex.Umbrella.Presentation.Messaging.Show;
using velneNex.Umbrella.Services;
using velneNex.Umbrella.Services.Messaging;
using Solridex.Business.Entities;

namespace Solridex.Presentation.Pages.Pickers
{
    public class StoryLicensePickerPageViewModel : ViewModelBase
    {
        public StoryLicensePickerPageViewModel()
        {
            Build(b => b.Properties(pb => pb
                .Attach(
                    "Items",
                    GetStoryLicenses)
                .AttachUserCommand(
                    "SelectLicense",
                    async (SelectableItem<StoryLicenseData> license, CancellationToken ct) =>
                    {
                        await SelectLicense(ct, license);
                    })));
        }
        
                
        private async Task<SelectableItem<StoryLicenseData>[]> GetStoryLicenses(CancellationToken ct)
        {
            var licenses = await this.PresentationServices().LicenceService.GetStoryLicenses(ct);
            // The parameter holds the kind selected so far, so each license whose kind equals it
            // starts out selected.
            var selectedLicense = this.GetParameter<StoryLicenseKind>("StoryLicense");

            return licenses
                .Safe()
                .Select(license => new SelectableItem<StoryLicenseData>(license, license.LicenseKind == selectedLicense))
                .ToArray();
        }
        
        private async Task SelectLicense(CancellationToken ct, SelectableItem<StoryLicenseData> data)
        {
            // Only licenses with a description get the extra message step. An empty description
            // skips straight to completion.
            if (data.Item.Description.HasValue())
            {
                // FirstAsync waits for the first result the message emits and stops waiting if the
                // token is cancelled.
                var result = await this.Services().AsyncMessaging
                    .Show(
                        ServiceLocator,
                        data.Item.Title,
                        data.Item.Description,
                        new CustomMessagingButton(this.Resources().GetString(null, "General_Cancel"), MessagingButtonResult.Unspecified, MessagingResult.Cancel),
                        MessagingButton.Ok)
                    .FirstAsync(ct);

                // Completion happens only when the result equals
                // MessagingButtonResult.Unspecified; any other result returns here and leaves the
                // page open.
                if (result != MessagingButtonResult.Unspecified)
                {
                    return;
                }
            }
            
            await CompleteActivity(ct, data);
        }
        
        private async Task CompleteActivity(CancellationToken ct, SelectableItem<StoryLicenseData> data)
        {
            // The activity result is the license kind alone, not the wrapped item.
            await this.GetActivity().Context.Complete(ct, data.Item.LicenseKind);
        }
    }
}
