/*
 * Picks the template for an error shown in a DataContextValue: a SolridexClientException whose
 * response carries a valid client error message gets the handled-error template, and anything else
 * gets the default.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Solridex.Business.Extensions;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Views.Controls;

namespace Solridex.Views.TemplateSelectors
{
    public class SolridexClientExceptionTemplateSelector : DataTemplateSelector
    {
        public DataTemplate DefaultTemplate { get; set; }
        public DataTemplate HandledClientErrorTemplate { get; set; }

        protected override DataTemplate SelectTemplateCore(object item, DependencyObject container)
        {
            // The chained as-casts yield null for a null item, a non-DataContextValue item, or an
            // error of any other exception type.
            var clientException = (item as DataContextValue)?.Error as SolridexClientException;

            // Both checks must hold; a client exception without a valid client error message still
            // falls through to the default.
            if (clientException != null && clientException.Response.HasValidClientErrorMessage())
            {
                return HandledClientErrorTemplate;
            }

            return DefaultTemplate;
        }
    }
}
