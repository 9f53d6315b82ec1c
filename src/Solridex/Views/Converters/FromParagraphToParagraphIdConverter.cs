/*
 * Binding converter that returns the paragraph id that RichTextBlockBehavior stores on a
 * Paragraph. A null input or any non-Paragraph value converts to null.
 */
using velneNex.Umbrella.Views.Converters;
using Windows.UI.Xaml.Documents;
using Solridex.Views.Behaviors;

namespace Solridex.Views.Converters
{
    public class FromParagraphToParagraphIdConverter : ConverterBase
    {
        protected override object Convert(object value, System.Type targetType, object parameter)
        {
            var paragraph = value as Paragraph;

            if (paragraph == null)
            {
                return null;
            }

            return RichTextBlockBehavior.GetParagraphId(paragraph);
        }
    }
}
