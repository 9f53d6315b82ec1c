/*
 * Lets the user pick one category from a list and hands the choice back to whoever opened the
 * page. The "Items" property is filled by GetCategories, which loads categories for the "Role"
 * parameter and flags the one matching the "SelectedCategory" parameter. The "ChangeCategory"
 * command completes the page's activity with the chosen category. The "CancelPicking" command
 * stops the activity without a result.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApplicationFramework.Presentation;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using Solridex.Business.Entities;
using Solridex.Presentation.Extensions;

namespace Solridex.Presentation.Pages.Pickers
{
    public class CategoryPickerPageViewModel : ViewModelBase
    {
        public CategoryPickerPageViewModel()
        {
            // "Items" is reloaded after network loss rather than cached, and cleared on remove, so
            // each load reflects the current "Role".
            this.Build(b => b.Properties(p => p
                .AttachAvvm<SelectableItem<SimpleCategory>[]>(     "Items",                        ab => ab
                    .Execute(      ct => GetCategories(ct))
                    .RefreshAfterNetworkLoss()
                    .NoCache()
                    .ClearOnRemove())
                .AttachUserCommand<SelectableItem<SimpleCategory>>(   "ChangeCategory",     (category, ct) => SelectCategory(ct, category))
                .AttachUserCommand(   "CancelPicking",      (ct) => this.GetActivity().Stop(ct))
            ));
        }

        /// <summary>
        /// The caller receives the bare category (data.Item), not the SelectableItem wrapper.
        /// </summary>
        private Task SelectCategory(CancellationToken ct, SelectableItem<SimpleCategory> data)
        {
            return this.GetActivity().Context.Complete(ct, data.Item);
        }

        private async Task<SelectableItem<SimpleCategory>[]> GetCategories(CancellationToken ct)
        {
            var categories = await this.BusinessServices().Story.GetCategories(ct, this.GetParameter<string>("Role"));
            var selectedCategory = this.GetParameter<SimpleCategory>("SelectedCategory");

            // Selection compares Ids case-insensitively: with SelectedCategory Id "abc", a
            // category with Id "ABC" is flagged selected; with no SelectedCategory the comparison
            // is against null and nothing is flagged.
            return categories.Safe().Select(category => new SelectableItem<SimpleCategory>(category, category.Id.Equals(selectedCategory?.Id, StringComparison.OrdinalIgnoreCase))).ToArray();
        }
    }
}
