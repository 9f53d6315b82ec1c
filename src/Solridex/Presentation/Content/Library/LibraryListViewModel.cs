/*
 * Builds the library screen from two parts that load independently. A child tag list gets its tags
 * from GetLibraryTags. The "Items" property maps the library's stories into item view models. Each
 * part fetches the stories separately. Items also reloads whenever the library's list-changed
 * observable fires.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Business.Extensions;
using Solridex.Presentation.Content.Search;

namespace Solridex.Presentation.Content.Library
{
	public class LibraryListViewModel : ViewModelBase
	{
		public LibraryListViewModel()
		{
			this.Build(b => b
				.Children(cb => cb
					.Add(
						"CategoryTagListContent",
						() => new CategoryTagListViewModel(ct => GetLibraryTags(ct)))
				).Properties(pb => pb
					.AttachAvvm<LibraryItemViewModel[]>(
						"Items",
						ab => ab
							.Execute(ct => GetLibrary(ct))
							.RefreshTrigger(ObserveLibraryListChanged)
							.NoCache()
					)
				)
			);
		}

		/// <summary>
		/// Stories go through Safe() before each one is projected into a tracked item view model.
		/// </summary>
		private async Task<LibraryItemViewModel[]> GetLibrary(CancellationToken ct)
		{
			var stories = await this.BusinessServices().Library.GetStories(ct);
			return stories.Safe().Select(CreateItemViewModel).ToArray();
		}

		/// <summary>
		/// This fetches the stories again instead of sharing the Items result, so the tag list can
		/// load on its own.
		/// </summary>
		private async Task<TagItem[]> GetLibraryTags(CancellationToken ct)
		{
			var stories = await this.BusinessServices().Library.GetStories(ct);
			return await GetTagsForStories(ct, stories);
		}

		/// <summary>
		/// All discover categories are loaded first, then the Story service matches the given
		/// stories against them to produce the tags.
		/// </summary>
		private async Task<TagItem[]> GetTagsForStories(CancellationToken ct, StoryData[] stories)
		{
			var categories = await this.BusinessServices().Discover.GetCategories(ct);
			var categoryRequests = await this.BusinessServices().Story.GetStoriesTags(ct, stories, categories);
			return categoryRequests;
		}

		/// <summary>
		/// This observable is the Items refresh trigger, so every emission reloads the whole list.
		/// </summary>
		private IObservable<Unit> ObserveLibraryListChanged()
		{
			return this.BusinessServices().Library.ObserveLibraryListChanged(true);
		}

		/// <summary>
		/// Each view model is created through CreateItemViewModelTracked, and true is passed to
		/// LibraryItemViewModel.
		/// </summary>
		private LibraryItemViewModel CreateItemViewModel(StoryData story)
		{
			return this.CreateItemViewModelTracked(() => new LibraryItemViewModel(story, true));
		}
	}
}
