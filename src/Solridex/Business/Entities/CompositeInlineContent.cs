using System.Linq;
using velneNex.Umbrella;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Entities
{
    /// <summary>
    /// A formatting span (bold, italic, underline or none) holding other inline content.
    /// </summary>
    [Bindable]
    [Immutable]
    public class CompositeInlineContent : IInlineContent
    {
        public CompositeInlineContent(InlineContentType contentType, IInlineContent[] children)
        {
            this.ContentType = contentType;
            this.Children = children ?? new IInlineContent[0];
        }

        public InlineContentType ContentType { get; }

        /// <summary>
        /// The content inside the span, never null.
        /// </summary>
        public IInlineContent[] Children { get; }

        public bool IsTextualContent => false;

        /// <summary>
        /// True when every child is plain text (no nested span), so the children can be shown as
        /// runs side by side. Links count as text.
        /// </summary>
        public bool IsOnlyComposedOfTextualContent => Children.All(child => child is TextualInlineContent);
    }
}
