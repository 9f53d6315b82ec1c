/*
 * Shows the media items passed in as the page parameter and opens one when the user picks it. Each
 * item is paired with this view model. The show command sends photos to the media viewer together
 * with every photo in the set. Videos are played through the Google business service by their
 * video id.
 */
using System.Linq;
using System.Threading.Tasks;
using ApplicationFramework.Presentation;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using Solridex.Business.Entities;
using Solridex.Presentation.Activities;
using Solridex.Presentation.Extensions;

namespace Solridex.Presentation.Pages.Media
{
	/// <summary>
	/// Multiple media view model class
	/// </summary>
	public class MediaPageViewModel : ViewModelBase
	{
		/// <summary>
		/// Multiple media view model ctor
		/// </summary>
		public MediaPageViewModel()
		{
			// Items comes from GetItems. The command gets the paired wrapper and unwraps its Item
			// before passing it to ShowMediaViewer.
			Build(b => b
				.Properties(pb => pb
				.Attach("Items", GetItems).AttachUserCommand<ParentedItem<MediaItem, MediaPageViewModel>>("ShowMediaViewer", async (item, ct) => await ShowMediaViewer(ct, item.Item))));
		}

		private MediaItem[] MediaItems { get { return this.GetParameter<MediaItem[]>(); } }

		/// <summary>
		/// This is filtered again on each access. For example, [photo A, video B, photo C] gives
		/// [A, C], so videos are never passed to the viewer.
		/// </summary>
		private MediaItem[] PhotoItems { get { return MediaItems.Where(item => item.Type == MediaType.Photo).ToArray(); } }

		private ParentedItem<MediaItem, MediaPageViewModel>[] GetItems()
		{
			return MediaItems.Select(item => new ParentedItem<MediaItem, MediaPageViewModel>(item, this)).ToArray();
		}

		private async Task ShowMediaViewer(System.Threading.CancellationToken ct, MediaItem item)
		{
			// Types other than Photo and Video do nothing.
			switch (item.Type)
			{
				case MediaType.Photo:
					await this.Activities().ShowMediaViewer(ct, PhotoItems, item);
					break;
				case MediaType.Video:
					await this.BusinessServices().Google.PlayYoutubeVideo(ct, item.VideoId);
					break;
			}
		}
	}
}
