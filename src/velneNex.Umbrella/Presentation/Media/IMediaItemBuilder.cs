using SysReactive = System.Reactive;
using SysReactiveSubjects = System.Reactive.Subjects;

namespace velneNex.Umbrella.Presentation.Media
{
	/// <summary>
	/// A media item builder used by the framework media item implementations.
	/// </summary>
	public interface IMediaItemBuilder<T>
	{
		/// <summary>
		/// The source being build
		/// </summary>
		T Source { get; }

		/// <summary>
		/// Backing value of <see cref="IMediaItem.Title"/>
		/// </summary>
		string TitleValue { get; set; }

		/// <summary>
		/// Backing value of <see cref="IMediaItem.Description"/>
		/// </summary>
		string DescriptionValue { get; set; }

		/// <summary>
		/// Backing value of <see cref="IMediaItem.GetPreview"/>
		/// </summary>
		IAsyncValue<MediaItemContent> PreviewImageValue { get; set; }

		/// <summary>
		/// Backing value of <see cref="IMediaItem.GetContent"/>
		/// </summary>
		IAsyncValue<MediaItemContent> ContentValue { get; set; }

		/// <summary>
		/// Type of <see cref="IMediaItem"/>
		/// </summary>
		MediaItemType TypeValue { get; set; }
	}
}
