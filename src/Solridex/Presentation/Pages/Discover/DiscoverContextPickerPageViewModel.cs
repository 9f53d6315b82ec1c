/*
 * Loads categories for a picker, groups them by their Group value and flags the one matching the
 * page parameter as selected, falling back to the root category when no parameter is given. Items
 * come from the discover business service and are reloaded after network loss rather than cached.
 * ChangeCategory completes the activity's context with the tapped category, while CancelPicking
 * stops the activity without a result.
 */
using ApplicationFramework.Presentation;
using CommonServiceLocator;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Services;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Entities;
using Solridex.Presentation.Activities;
using Solridex.Presentation.Extensions;

namespace Solridex.Presentation.Pages.Discover
{
	public class DiscoverContextPickerPageViewModel : ViewModelBase
	{
		[SuppressMessage("velnenex.Usage", "NV0059", Justification = "Cannot override Equals for IGrouping entity")]
		public DiscoverContextPickerPageViewModel()
		{
			this.Build(b => b
				.Properties(p => p
					.AttachAvvm<IGrouping<string, SelectableItem<Category>>[]>("Items",
						avvm => avvm
							.Execute(ct => GetCategories(ct))
							.RefreshAfterNetworkLoss()
							.NoCache()
							.ClearOnRemove())
					.AttachUserCommand<SelectableItem<Category>>("ChangeCategory", async (data, ct) => await SelectCategory(ct, data))
					.AttachUserCommand("CancelPicking", async ct => await this.GetActivity().Stop(ct))
					.Attach(SelectedCategory, GetSelectedCategory))
		);
		}

		private Category GetSelectedCategory()
		{
			// With no parameter, the root category counts as current, so it is the item shown as
			// selected.
			return this.GetParameter<Category>() ?? Category.RootCategory;
		}

		private IDynamicProperty<Category> SelectedCategory
		{
			get
			{
				return this.GetProperty<Category>();
			}
		}

		private Task SelectCategory(CancellationToken ct, SelectableItem<Category> data)
		{
			// Completing the context hands the chosen category back as the activity's result.
			return this.GetActivity().Context.Complete(ct, data.Item);
		}

		private async Task<IGrouping<string, SelectableItem<Category>>[]> GetCategories(CancellationToken ct)
		{
			// GroupBy keeps groups in order of first appearance, so the service's ordering decides
			// group order.
			return (await this.BusinessServices().Discover.GetCategories(ct))
				.Select(category => this.CreateSelectableItem(category))
				.GroupBy(category => category.Item.Group)
				.ToArray();
		}

		private SelectableItem<Category> CreateSelectableItem(Category category)
		{
			// Matching is by Id, ignoring case, so an Id of "Music" marks a category whose Id is
			// "music" as selected.
			return new SelectableItem<Category>(category, category.Id.Equals(GetSelectedCategory().Id, StringComparison.OrdinalIgnoreCase));
		}
	}
}
