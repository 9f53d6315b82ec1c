/*
 * Textual inline content that also carries an address, set once in the constructor and exposed
 * read-only.
 */
using velneNex.Umbrella;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Entities
{
    [Bindable]
    [Immutable]
    public class LinkInlineContent : TextualInlineContent
    {
        public LinkInlineContent(string text, string address) : base(text)
        {
            this.Address = address;
        }

        public string Address { get; }
    }
}
