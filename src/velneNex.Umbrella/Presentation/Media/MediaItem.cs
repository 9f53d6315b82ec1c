/*
 * Represents a titled media entry whose main content and optional preview image are exposed as
 * async values of MediaItemContent, made from URLs or stream sources. The static Create method
 * gives a MediaItemBuilder to a caller delegate, and the builder then assembles the item through
 * the internal constructor, which records the source object used for equality. The constructors
 * marked Legacy convert their URL or stream arguments into async values themselves. GetContent and
 * GetPreview turn those async values into tasks for callers.
 */
using System;
using System.Reactive.Concurrency;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using Windows.Storage.Streams;

namespace velneNex.Umbrella.Presentation.Media
{
	public class MediaItem : IMediaItem
	{
		/// <summary>
		/// The extension methods change the builder in place, so the value the delegate returns is
		/// not used; Build runs after the delegate and hands this item its source for equality.
		/// </summary>
		public static IMediaItem Create<T>(T source, Func<IMediaItemBuilder<T>, IMediaItemBuilder<T>> buildAction)
		{
			var builder = new MediaItemBuilder<T>(source);
			buildAction(builder);

			return builder.Build();
		}

		/// <summary>
		/// Object the builder's item was made from; the legacy constructors leave it null, which
		/// changes how Equals and GetHashCode behave.
		/// </summary>
		private readonly object _sourceItem;

		internal MediaItem(object sourceItem)
		{
			_sourceItem = sourceItem;
		}

		[Legacy("NV0036")]
		public MediaItem(string title, string url, MediaItemType type, IScheduler scheduler = null)
			:this(title, url, null, type, scheduler)
		{
		}

		[Legacy("NV0036")]
		public MediaItem(string title, string url, string urlPreview, MediaItemType type, IScheduler scheduler = null)
		{
			url.Validation().NotNullOrEmpty("url");

			// Without a scheduler, both the preview and the content values are produced on
			// Schedulers.Default.
			scheduler = scheduler ?? Schedulers.Default;

			Title = title;
			// A preview URL that is not well formed, including null, gives no preview, so
			// GetPreview later returns null instead of failing.
			PreviewImage =
				Uri.IsWellFormedUriString(urlPreview, UriKind.RelativeOrAbsolute)
					? AsyncValue.Return(new MediaItemContent(urlPreview), scheduler)
					: null;
			Content = AsyncValue.Return(new MediaItemContent(url), scheduler);
			Type = type;
		}

		[Legacy("NV0036")]
		public MediaItem(string title, IAsyncValue<IStreamProvider> content, MediaItemType type)
			: this(title, content, null, type)
		{
		}

		[Legacy("NV0036")]
		public MediaItem(string title, IAsyncValue<IStreamProvider> content, IAsyncValue<IStreamProvider> previewImage, MediaItemType type)
		{
			content.Validation().NotNull("content");

			Title = title;
			// A null preview stream maps to null content, while the main content below wraps every
			// stream it receives.
			PreviewImage =
				previewImage.SelectOrDefault(
					i => i.Select<IStreamProvider, MediaItemContent>(stream => stream != null ? new MediaItemContent(stream) : null));
			Content = content.Select<IStreamProvider, MediaItemContent>(stream => new MediaItemContent(stream));
			Type = type;
		}

		[Legacy("NV0036")]
		public MediaItem(string title, IAsyncValue<IRandomAccessStreamWithContentType> content, MediaItemType type)
			: this(title, content, null, type)
		{
		}

		[Legacy("NV0036")]
		public MediaItem(string title, IAsyncValue<IRandomAccessStreamWithContentType> content, IAsyncValue<IRandomAccessStreamWithContentType> previewImage, MediaItemType type)
		{
			content.Validation().NotNull("content");

			Title = title;
			PreviewImage =
				previewImage.SelectOrDefault(
					i => i.Select<IRandomAccessStreamWithContentType, MediaItemContent>(stream => stream != null ? new MediaItemContent(stream) : null));
			Content = content.Select<IRandomAccessStreamWithContentType, MediaItemContent>(stream => new MediaItemContent(stream));
			Type = type;
		}

		#region Properties

		public string Title { get; set; }

		public string Description { get; set; }

		public double? Width { get; set; }

		public double? Height { get; set; }

		public async Task<MediaItemContent> GetPreview(CancellationToken ct)
		{
			// Returns null without awaiting anything when no preview was set.
			return PreviewImage != null
				? await PreviewImage.ToTask(ct)
				: null;
		}

		public Task<MediaItemContent> GetContent(CancellationToken ct)
		{
			return Content.ToTask(ct);
		}

		public IAsyncValue<MediaItemContent> PreviewImage { get; internal set; }

		public IAsyncValue<MediaItemContent> Content { get; internal set; }

		public MediaItemType Type { get; set; }

		#endregion

		#region Overrides of Object

		/// <summary>
		/// Items without a source never compare equal, not even to themselves; otherwise two items
		/// are equal when their sources are equal by the source's own Equals.
		/// </summary>
		public override bool Equals(object obj)
		{
			var item = obj as MediaItem;
			if (_sourceItem == null)
			{
				return false;
			}

			return item != null && _sourceItem.Equals(item._sourceItem);
		}

		public override int GetHashCode()
		{
			// Matches Equals by hashing the source; items without one fall back to the
			// reference-based hash.
			if (_sourceItem != null)
			{
				return _sourceItem.GetHashCode();
			}
			return base.GetHashCode();
		}

		#endregion
	}
}
