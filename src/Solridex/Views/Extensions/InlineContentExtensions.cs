/*
 * Recursively turns an IInlineContent tree into XAML inlines for rich text. A link becomes a
 * HyperlinkButton hosted in an InlineUIContainer, and text becomes a Run. Composite content
 * becomes a Bold, Italic, Underline or plain Span that holds its converted children. Any other
 * implementation throws NotSupportedException.
 */
using System;
using Solridex.Business.Entities;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Documents;

namespace Solridex.Views.Extensions
{
    public static class InlineContentExtensions
    {
        public static Inline ToInline(this IInlineContent inlineContent, Style hyperlinkStyle)
        {
            var textualInlineContent = inlineContent as TextualInlineContent;
            var linkInlineContent = inlineContent as LinkInlineContent;
            var compositeInlineContent = inlineContent as CompositeInlineContent;

            // A link whose Address does not parse as an absolute URI is not turned into a button.
            // It falls through to the checks below, so it is rendered only if the same object is
            // also textual or composite; otherwise the method throws.
            if (linkInlineContent != null)
            {
                Uri uri;
                if (Uri.TryCreate(linkInlineContent.Address, UriKind.Absolute, out uri))
                {
                    var linkButton = new HyperlinkButton()
                    {
                        Content = linkInlineContent.Text,
                        NavigateUri = uri,
                        Style = hyperlinkStyle
                    };

                    var buttonInlineUIContainer = new InlineUIContainer();
                    buttonInlineUIContainer.Child = linkButton;
                    return buttonInlineUIContainer;
                }
            }

            if (textualInlineContent != null)
            {
                var run = new Run();
                run.Text = textualInlineContent.Text;

                return run;
            }

            if (compositeInlineContent != null)
            {
                Span span = null;

                switch (compositeInlineContent.ContentType)
                {
                    case InlineContentType.Bold:
                        span = new Bold();
                        break;
                    case InlineContentType.Italic:
                        span = new Italic();
                        break;
                    case InlineContentType.Underline:
                        span = new Underline();
                        break;
                    default:
                        span = new Span();
                        break;
                }

                // Each child is converted recursively with the same hyperlink style, so the
                // nesting of content is kept. For example, Bold containing Italic text yields a
                // Bold holding an Italic holding a Run.
                foreach (var child in compositeInlineContent.Children)
                {
                    span.Inlines.Add(child.ToInline(hyperlinkStyle));
                }

                return span;
            }

            throw new NotSupportedException("Unknown IInlineContent");
        }
    }
}
