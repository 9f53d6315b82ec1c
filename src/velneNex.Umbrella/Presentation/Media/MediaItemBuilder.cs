/*
 * Collects the pieces of a media item from a typed source object and turns them into a MediaItem.
 * Each extension method reads from Source, through a selector or a given value, writes one of the
 * builder's value properties and returns the same builder, so calls chain and a later call
 * overwrites an earlier one for the same property. MediaItem.Create calls Build after the chain,
 * which copies the values into a new item tied to Source. Content must be supplied; title,
 * description, preview and type may stay unset.
 */
using System;
using System.Reactive.Concurrency;
using Windows.Storage;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using Windows.Storage.Streams;

namespace velneNex.Umbrella.Presentation.Media
{
	public class MediaItemBuilder<T> : IMediaItemBuilder<T>
	{
		public MediaItemBuilder(T source)
		{
			Source = source;
		}

		/// <summary>
		/// Content is the only value passed through validation here; the others are copied as they
		/// are, so an unset title, description or preview stays null and Type keeps its default.
		/// </summary>
		internal IMediaItem Build()
		{
			return new MediaItem(Source)
			{
				Title = TitleValue,
				Description = DescriptionValue,
				PreviewImage = PreviewImageValue,
				Content = ContentValue.Validation().NotNull("Content"),
				Type = TypeValue
			};
		}

		public T Source { get; private set; }

		public string TitleValue { get; set; }

		public string DescriptionValue { get; set; }

		public IAsyncValue<MediaItemContent> PreviewImageValue { get; set; }

		public IAsyncValue<MediaItemContent> ContentValue { get; set; }

		public MediaItemType TypeValue { get; set; }
	}

	public static class MediaItemBuilderExtensions
	{
		public static IMediaItemBuilder<T> Type<T>(this IMediaItemBuilder<T> builder, Func<T, MediaItemType> selector)
		{
			builder.TypeValue = selector(builder.Source);
			return builder;
		}

		public static IMediaItemBuilder<T> Type<T>(this IMediaItemBuilder<T> builder, MediaItemType type)
		{
			builder.TypeValue = type;
			return builder;
		}

		public static IMediaItemBuilder<T> Title<T>(this IMediaItemBuilder<T> builder, Func<T, string> selector)
		{
			builder.TitleValue = selector(builder.Source);
			return builder;
		}

		public static IMediaItemBuilder<T> Title<T>(this IMediaItemBuilder<T> builder, string title)
		{
			builder.TitleValue = title;
			return builder;
		}

		public static IMediaItemBuilder<T> Description<T>(this IMediaItemBuilder<T> builder, Func<T, string> selector)
		{
			builder.DescriptionValue = selector(builder.Source);
			return builder;
		}

		public static IMediaItemBuilder<T> Description<T>(this IMediaItemBuilder<T> builder, string description)
		{
			builder.DescriptionValue = description;
			return builder;
		}

		public static IMediaItemBuilder<T> Content<T>(this IMediaItemBuilder<T> builder, Func<T, string> urlSelector, IScheduler scheduler = null)
		{
			// Uri.IsWellFormedUriString returns false for null as well as malformed text, so both
			// cases throw here, unlike the string preview overload, which ignores them.
			var url = urlSelector(builder.Source);

			if (Uri.IsWellFormedUriString(url, UriKind.RelativeOrAbsolute))
			{
				builder.ContentValue = AsyncValue.Return(new MediaItemContent(url) , scheduler ?? Schedulers.Default);
			}
			else
			{
				throw new ArgumentOutOfRangeException("url", "Content must not be null");
			}

			return builder;
		}

		public static IMediaItemBuilder<T> Content<T>(this IMediaItemBuilder<T> builder, Func<T, Uri> urlSelector, IScheduler scheduler = null)
		{
			var url = urlSelector(builder.Source);

			// Only null is rejected; the Uri's OriginalString is used as given, without the
			// well-formed check of the string overload.
			if (url == null)
			{
				throw new ArgumentOutOfRangeException("url", "Content must not be null");
			}

			builder.ContentValue = AsyncValue.Return(new MediaItemContent(url.OriginalString), scheduler ?? Schedulers.Default);
			return builder;
		}

		public static IMediaItemBuilder<T> Content<T>(this IMediaItemBuilder<T> builder, Func<T, IAsyncValue<IStreamProvider>> selector)
		{
			var provider = selector(builder.Source);

			if (provider == null)
			{
				throw new ArgumentOutOfRangeException("provider", "Content must not be null");
			}

			builder.ContentValue = provider.Select<IStreamProvider, MediaItemContent>(stream => new MediaItemContent(stream));
			return builder;
		}

		public static IMediaItemBuilder<T> PreviewImage<T>(this IMediaItemBuilder<T> builder, Func<T, string> urlSelector, IScheduler scheduler = null)
		{
			var url = urlSelector(builder.Source);

			// A missing or malformed URL is ignored, leaving any preview set by an earlier call.
			if (Uri.IsWellFormedUriString(url, UriKind.RelativeOrAbsolute))
			{
				builder.PreviewImageValue = AsyncValue.Return(new MediaItemContent(url), scheduler ?? Schedulers.Default);
			}

			return builder;
		}

		public static IMediaItemBuilder<T> PreviewImage<T>(this IMediaItemBuilder<T> builder, Func<T, Uri> urlSelector, IScheduler scheduler = null)
		{
			// A null Uri is ignored and any earlier preview is kept.
			var url = urlSelector(builder.Source);
			if (url != null)
			{
				builder.PreviewImageValue = AsyncValue.Return(new MediaItemContent(url.OriginalString), scheduler ?? Schedulers.Default);
			}
			return builder;
		}

		public static IMediaItemBuilder<T> PreviewImage<T>(this IMediaItemBuilder<T> builder, Func<T, IAsyncValue<IStreamProvider>> selector)
		{
			var provider = selector(builder.Source);
			// A null stream from the provider becomes null preview content instead of being
			// wrapped.
			builder.PreviewImageValue =
				provider.SelectOrDefault(
					i => i.Select<IStreamProvider, MediaItemContent>(stream => stream != null ? new MediaItemContent(stream) : null));
			return builder;
		}

		public static IMediaItemBuilder<T> Content<T>(this IMediaItemBuilder<T> builder, Func<T, IAsyncValue<IRandomAccessStreamWithContentType>> selector)
		{
			var provider = selector(builder.Source);
			// Unlike the IStreamProvider content overload, this one does not check the provider
			// for null itself, and a null stream maps to null content.
			builder.ContentValue =
				provider.SelectOrDefault(
					i => i.Select<IRandomAccessStreamWithContentType, MediaItemContent>(stream => stream != null ? new MediaItemContent(stream) : null));
			return builder;
		}

		public static IMediaItemBuilder<T> PreviewImage<T>(this IMediaItemBuilder<T> builder, Func<T, IAsyncValue<IRandomAccessStreamWithContentType>> selector)
		{
			var provider = selector(builder.Source);
			builder.PreviewImageValue =
				provider.SelectOrDefault(
					i => i.Select<IRandomAccessStreamWithContentType, MediaItemContent>(stream => stream != null ? new MediaItemContent(stream) : null));
			return builder;
		}

		/// <summary>
		/// Replaces the content and, for files exposing item properties, also the preview; the
		/// title comes from DisplayName only when no non-blank title was set earlier, so a title
		/// set before this call is kept, while one set after it replaces DisplayName.
		/// </summary>
		public static IMediaItemBuilder<T> FromFile<T>(this IMediaItemBuilder<T> builder, Func<T, IStorageFile> selector)
		{
			var file = selector(builder.Source);
			var itemProperties = file as IStorageItemProperties;
			if (itemProperties != null)
			{
				if (builder.TitleValue.IsNullOrWhiteSpace())
				{
					builder.TitleValue = itemProperties.DisplayName;
				}

				// The preview and the content each call OpenReadAsync on the file through their
				// own async value, so each gets a separately opened stream.
				builder.PreviewImageValue = AsyncValue.FromAsync(() => file.OpenReadAsync().AsTask(), null).Select(stream => new MediaItemContent(stream));
			}

			builder.ContentValue = AsyncValue.FromAsync(() => file.OpenReadAsync().AsTask(), null).Select(stream => new MediaItemContent(stream));

			return builder;
		}
	}
}
