using velneNex.Umbrella.Views.Converters;
using Solridex.Business.Extensions;

namespace Solridex.Views.Converters
{
    /// <summary>
    /// Converts from a <see cref="SolridexClientException"/> to a user visible localized error message
    /// </summary>
    /// <remarks>
    /// If the passed exception is not a <see cref="SolridexClientException"/>, no error message will ever be returned.
    /// If the error returned from the backend isn't associated with any pre-defined error message, the resulting error
    /// message is <c>null</c> as well.
    /// </remarks>
    public class SolridexClientExceptionToErrorMessageConverter : ConverterBase
    {
        protected override object Convert(object value, System.Type targetType, object parameter)
        {
            // Any other exception type, as well as null, yields null.
            var wpEx = value as SolridexClientException;

            if (!(value is SolridexClientException))
            {
                return null;
            }

            var response = wpEx.Response;

            // An exception without a response yields no message.
            if (response == null)
            {
                return null;
            }

            // Yields null when the backend error has no predefined message.
            return response.GetErrorMessage();
        }
    }
}
