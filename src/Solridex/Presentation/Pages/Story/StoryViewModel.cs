/*
 * Backs the page for a single story. The constructor stores the story, then registers a category
 * tag list child, created through a factory, and two properties, "Items" and "MediaItems". Each of
 * these is fed by a private method that calls business services for that story. Recommended
 * stories are fetched with a cancellation token, refetched after network loss and not cached.
 * Equality and hashing both rest on the story alone.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Business.Extensions;
using Solridex.Presentation.Content.Search;
using Solridex.Presentation.Extensions;

namespace Solridex.Presentation.Pages.Story
{
	public class StoryViewModel : ViewModelBase
	{
		public StoryViewModel(StoryData story)
		{
		    this.Story = story;

            this.Build(b => b.Children(cb => cb
				.Add<CategoryTagListViewModel>(this.CategoryTagListContent, () => new CategoryTagListViewModel(ct => this.GetStoryTags(ct, story)))				
			).Properties(pb => pb
				.AttachAvvm<StoryData[]>("Items", ab => ab
					.Execute(ct => this.GetRecommendedStories(ct, story))
					.RefreshAfterNetworkLoss()
					.NoCache()
				).Attach("MediaItems", () => this.GetMediaItems(story))
				.AttachViewActivityCommands()		
			));
		}

		public StoryData Story
		{
			get;
		}

		private IDynamicProperty<CategoryTagListViewModel> CategoryTagListContent
		{
			get { return this.GetProperty<CategoryTagListViewModel>("CategoryTagListContent"); }
		}				

		private MediaItem[] GetMediaItems(StoryData story)
		{
			// A part with both a photo URL and a video ID yields two entries, photo first. A part
			// with only one of them yields a single slot for it. Parts with neither are dropped by
			// the filter.
			return story.Parts
				.Where(part => part.PhotoUrl.HasValue() || part.VideoId.HasValue())
				.SelectMany(part => new MediaItem[]
				{
					part.PhotoUrl.HasValue() ? new MediaItem(MediaType.Photo, part.PhotoUrl, null) : null,
					part.VideoId.HasValue() ? new MediaItem(MediaType.Video, this.BusinessServices().Google.GetYoutubeVideoThumbnailUrl(part.VideoId), part.VideoId) : null
				}
				.Trim()
				.ToArray()).ToArray();
		}

		private Task<StoryData[]> GetRecommendedStories(CancellationToken ct, StoryData story)
		{
			return this.BusinessServices().Story.GetRecommendedStories(ct, story.Id);
		}

		private async Task<TagItem[]> GetStoryTags(CancellationToken ct, StoryData story)
		{
			// Categories are loaded first because the tag lookup needs them as input. Both awaits
			// share the same token.
			var categories = await this.BusinessServices().Discover.GetCategories(ct);
			return await this.BusinessServices().Story.GetStoryTags(ct, story, categories);
		}
		
		public override int GetHashCode()
		{
			// A null story or null Id hashes to 0.
			return this.Story?.Id?.GetHashCode() ?? 0;
		}

		public override bool Equals(object obj)
		{
			return this.Equality().Equal(obj, Fields);
		}

		/// <summary>
		/// Equals compares instances only on Story.
		/// </summary>
		private static readonly Func<StoryViewModel, object[]> Fields = obj =>
			new object[] { obj.Story};
	}
}
