/*
 * Builds the discover screen's "Items" as a list of section view models for the category that the
 * observable currently holds. Each load takes the first category value and picks the root, by-Id
 * or by-tag discover query. Each returned section becomes a stories or users view model according
 * to its ListType, and other list types map to null. The list reloads when the language changes,
 * after network loss, and when a later category value is null or belongs to the
 * "BusinessCategories" or "TagCategories" group.
 */
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Web.Query.Cache;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Reactive;
using System.Reactive.Linq;
using System.Diagnostics.CodeAnalysis;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Presentation.Extensions;
using System.Reactive.Threading.Tasks;
using velneNex.Umbrella.Presentation.Light.Extensions;

namespace Solridex.Presentation.Content.Discover
{
	[SuppressMessage("velnenex.Usage", "NV0059", Justification = "Discover section may contain multiple data types. Using VMBase to allow better seperation of responsabilities")]
	public partial class DiscoverSectionsViewModel : ViewModelBase
	{
		public DiscoverSectionsViewModel(IObservable<Category> categoryObservable)
		{
			Build(b => b
				.Properties(pb => pb
					.AttachAvvm<ViewModelBase[]>("Items", ab => ab
						.Execute(ct => GetSections(ct, categoryObservable))
						.RefreshTrigger(() => ObserveBusinessCategoryChanged(categoryObservable))
						.RefreshTrigger(() => this.BusinessServices().Languages.ObserveLanguageChanged())
						.RefreshAfterNetworkLoss()
						.NoCache()
						.IsEmptyFromEnumerable()
					)
				)
			);
		}

		/// <summary>
		/// Emits a Unit for each category change that should reload sections; values from other
		/// groups are filtered out by WhereTrue.
		/// </summary>
		private IObservable<Unit> ObserveBusinessCategoryChanged(IObservable<Category> categorySubject)
		{
			return categorySubject
					.Skip(1) //ignore recently subscribed value
					.Select(c => c == null || c.Group == "BusinessCategories" || c.Group == "TagCategories")
					.WhereTrue()
					.SelectUnit();
		}

		private async Task<ViewModelBase[]> GetSections(CancellationToken ct, IObservable<Category> categoryObservable)
		{
			// Takes the category's current value when the load starts, not the value that
			// triggered the refresh.
			var category = await categoryObservable.FirstAsync(ct);
			var discoverSections = new DiscoverSectionData[] { };

			// A null category or the root one means all content, a category with an Id loads by
			// category, and one without an Id is treated as a tag and loads by its name.
			if (category == null || category == Category.RootCategory)
			{
				discoverSections = await this.BusinessServices().Discover.GetSections(ct);
			}
			else if (category.Id.HasValue())
			{
				discoverSections = await this.BusinessServices().Discover.GetSectionsByCategory(ct, category.Id);
			}
			else
			{
				discoverSections = await this.BusinessServices().Discover.GetSectionsByTag(ct, category.Name);
			}

			// GetItemViewModel returns null for unsupported list types, and the Trim step follows
			// that mapping.
			return discoverSections
				.Safe()
				.Select(GetItemViewModel)
				.Trim()
				.ToArray();
		}

		/// <summary>
		/// Creates each item through CreateItemViewModelTracked, so the section view model is built
		/// inside that factory rather than directly.
		/// </summary>
		private ViewModelBase GetItemViewModel(DiscoverSectionData section)
		{
			switch (section.ListType)
			{
				case "stories":
					return this.CreateItemViewModelTracked(() => new DiscoverSectionStoriesViewModel(section));
				case "users":
					return this.CreateItemViewModelTracked(() => new DiscoverSectionUsersViewModel(section));
				default:
					// Any ListType other than "stories" or "users", including a differently cased
					// one, gets no view model.
					return null;
			}
		}
	}
}
