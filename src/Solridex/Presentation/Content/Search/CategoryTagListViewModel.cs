/*
 * Exposes a list of tags, fetched through a supplied async delegate, as a bindable view model with
 * commands that open a discover screen for one tag or a tags screen for all of them. The
 * constructor registers the Items value, whose loader GetTags wraps each kept tag with this view
 * model as its parent. Both commands route navigation through Activities().
 */
using ApplicationFramework.Presentation;
using velneNex.Umbrella;
using System;
using System.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Entities;
using Solridex.Presentation.Activities;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using Solridex.Presentation.Extensions;


namespace Solridex.Presentation.Content.Search
{
	public class CategoryTagListViewModel : ViewModelBase
	{
		public CategoryTagListViewModel(FuncAsync<TagItem[]> tagItems)
		{
			this.Build(p => p
				.Properties(pb => pb
					.AttachAvvm<ParentedItem<TagItem, CategoryTagListViewModel>[]>("Items", ab => ab
						.NoCache()
						.RefreshAfterNetworkLoss()
						.Execute(ct => GetTags(ct, tagItems))
					)
					.Attach("HasReachedMaxNumber", () => false)
					.AttachUserCommand<TagItem>("ShowDiscover", (tag, ct) => ShowDiscover(ct, tag))
					.AttachUserCommand("ShowAllTags", ct => ShowAllTags(ct))
				)
			);
		}

		IDynamicProperty<IAsyncValueViewModel<ParentedItem<TagItem, CategoryTagListViewModel>[]>> Items
		{
			get { return this.GetProperty<IAsyncValueViewModel<ParentedItem<TagItem, CategoryTagListViewModel>[]>>("Items"); }
		}

		async Task ShowAllTags(CancellationToken ct)
		{
			// Takes the first value Items yields, so the tags screen gets the already wrapped list
			// rather than a second call to the loader.
			var parentedTags = await Items.ObserveValues().FirstAsync(ct);
			await this.Activities().ShowTags(ct, parentedTags);
		}

		async Task<ParentedItem<TagItem, CategoryTagListViewModel>[]> GetTags(CancellationToken ct, FuncAsync<TagItem[]> tagItems)
		{
			var tags = await tagItems(ct);
			return tags
				.Where(item => item.Name.HasValueTrimmed())
				.Select(this.ToParentedItem)
				.ToArray();
		}

		async Task ShowDiscover(CancellationToken ct, TagItem tag)
		{
			var name = tag.Name;
			// Category tags carry their Id into the Category; other tags build one from the name
			// alone.
			if (tag.IsCategory)
			{
				await this.Activities()
					.ShowDiscoverCategory(ct, new Category(id: tag.Id, name: name, displayName: name));
			}
			else
			{
				await this.Activities()
					.ShowDiscoverCategory(ct, new Category(name));
			}
		}

		ParentedItem<TagItem, CategoryTagListViewModel> ToParentedItem(TagItem item)
		{
			return new ParentedItem<TagItem, CategoryTagListViewModel>(item, this);
		}
	}
}
