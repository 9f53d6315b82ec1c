using velneNex.Umbrella;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Entities
{
    /// <summary>
    /// A run of plain text inside a paragraph.
    /// </summary>
    [Bindable]
    [Immutable]
    public class TextualInlineContent : IInlineContent
    {
        public TextualInlineContent(string text)
        {
            this.Text = text;
        }

        public string Text { get; }

        public bool IsTextualContent => true;
    }
}
