using SysReactive = System.Reactive;
using SysReactiveSubjects = System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella.Presentation.Media
{
	/// <summary>
	/// An image available either as a preview or as a full content
	/// </summary>
	public interface IMediaItem
	{
		/// <summary>
		/// Title of the image
		/// </summary>
		string Title { get; }

		/// <summary>
		/// Description of the image
		/// </summary>
		string Description { get; }

		/// <summary>
		/// Width of the current image, in "virtual pixels" and not "effective"
		/// pixels. For example, a picture having a width of 320 and 
		/// and height of 240 is returned 320 and 240 by this property,
		/// even if <see cref="Windows.Graphics.Display.DisplayProperties.LogicalDpi" />
		/// is not 96. However, if the resolution scale (logical DPI / 96)
		/// is 1.5, then the image will be usable in a 480x360 context.
		/// </summary>
		double? Width { get; }

		/// <summary>
		/// Height of the current image
		/// </summary>
		double? Height { get; }

		/// <summary>
		/// Get a preview of the image. Null could be
		/// returned if no preview is available
		/// </summary>
		Task<MediaItemContent> GetPreview(CancellationToken ct);

		/// <summary>
		/// Get the image at its ultimate resolution.
		/// </summary>
		Task<MediaItemContent> GetContent(CancellationToken ct);

		/// <summary>
		/// Type of content
		/// </summary>
		MediaItemType Type { get; }
	}

	/// <summary>
	/// Type of media
	/// </summary>
	public enum MediaItemType
	{
		/// <summary>
		/// Image
		/// </summary>
		Image,

		/// <summary>
		/// Video
		/// </summary>
		Video,
	}
}
