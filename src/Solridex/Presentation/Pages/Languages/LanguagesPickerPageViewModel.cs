/*
 * Shows a list of languages as selectable items and returns the user's choice to the activity that
 * opened the page. The "Items" value loads through the business languages service with no caching,
 * and it reloads when the network returns after a failed load. The language passed in as the
 * activity parameter is marked as selected. "Pick" completes the activity context with the chosen
 * language, and "Cancel" stops the activity without a result.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApplicationFramework.Presentation;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using Solridex.Business.Contracts;
using Solridex.Presentation.Activities;
using Solridex.Presentation.Extensions;

namespace Solridex.Presentation.Pages.Languages
{
    public class LanguagesPickerPageViewModel : ViewModelBase
    {
        public LanguagesPickerPageViewModel()
        {
            Build(b => b.Properties(p => p
                .AttachAvvm<SelectableItem<LanguageData>[]>(
                    "Items",
                    ab => ab.Execute(GetLanguages)
                        .RefreshAfterNetworkLoss()
                        .NoCache()
                )
                .AttachUserCommand<SelectableItem<LanguageData>>("Pick", (selectedLanguage, ct) => Pick(ct, selectedLanguage))
                .AttachUserCommand("Cancel", ct => this.GetActivity().Stop(ct))));
        }

        private async Task<SelectableItem<LanguageData>[]> GetLanguages(CancellationToken ct)
        {
            var languages = await this.BusinessServices().Languages.GetLanguages(ct);
            // With no parameter, the Id passed to SafeEquals below is null.
            var currentLanguage = this.GetParameter<LanguageData>();

            return languages
                .Safe()
                .Select(item => new SelectableItem<LanguageData>(item, item.Id.SafeEquals(currentLanguage?.Id)))
                .ToArray();
        }

        private async Task Pick(CancellationToken ct, SelectableItem<LanguageData> selectedLanguage)
        {
            // The activity context is completed with the bare LanguageData, not the SelectableItem
            // wrapper.
            await this.GetActivity().Context.Complete(ct, selectedLanguage.Item);
        }
    }
}
