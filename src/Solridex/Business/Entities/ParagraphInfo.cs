using System.Collections.Generic;
using velneNex.Umbrella;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Entities
{
    /// <summary>
    /// A paragraph of a story part, as shown by the reader: its id (for inline comments), its
    /// text, its media and its comment count.
    /// </summary>
    [Bindable]
    [Immutable]
    public class ParagraphInfo
    {
        public ParagraphInfo(string id, string text, ParagraphMediaType mediaType, string previewUrl, string videoUrl, int commentCount, IDictionary<string, string> attributes, CompositeInlineContent content)
        {
            this.Id = id;
            this.Text = text;
            this.MediaType = mediaType;
            this.PreviewUrl = previewUrl;
            this.VideoUrl = videoUrl;
            this.CommentCount = commentCount;
            this.Attributes = attributes ?? new Dictionary<string, string>();
            this.Content = content ?? new CompositeInlineContent(InlineContentType.None, new IInlineContent[] { new TextualInlineContent(text ?? string.Empty) });
        }

        /// <summary>
        /// The paragraph id (the data-p-id attribute of the part's HTML).
        /// </summary>
        public string Id { get; }

        /// <summary>
        /// The plain text of the paragraph.
        /// </summary>
        public string Text { get; }

        public ParagraphMediaType MediaType { get; }

        /// <summary>
        /// The image of a photo paragraph, or the preview image of a video paragraph.
        /// </summary>
        public string PreviewUrl { get; }

        public string VideoUrl { get; }

        public int CommentCount { get; }

        /// <summary>
        /// The HTML attributes of the paragraph element, by name; never null.
        /// </summary>
        public IDictionary<string, string> Attributes { get; }

        /// <summary>
        /// The formatted text; when none is given, the plain text as one run.
        /// </summary>
        public CompositeInlineContent Content { get; }
    }
}
