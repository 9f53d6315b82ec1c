using System;
using System.Linq;
using velneNex.Umbrella.Extensions;
using Solridex.Business.Contracts;

namespace Solridex.Business.Extensions
{
    /// <summary>
    /// Defines a set of extensions for the <see cref="ResponseBase"/> base class.
    /// </summary>
    public static class ResponseBaseExtensions
    {
        /// <summary>
        /// Gets the error message for the response.
        /// </summary>
        /// <param name="response">The response object.</param>
        /// <returns>Returns the error message for the response.</returns>
        public static String GetErrorMessage(this ResponseBase response)
        {
            // The top-level ErrorMessage wins; the nested Error.Message is used only when the
            // top-level one has no value and the nested one does. Otherwise the top-level value is
            // returned as is, even if empty or null.
            if (!response.ErrorMessage.HasValue())
            {
                if (response.Error?.Message != null && response.Error.Message.HasValue())
                {
                    return response.Error.Message;
                }
            }

            return response.ErrorMessage;
        }

        /// <summary>
        /// Gets the error type for the response.
        /// </summary>
        /// <param name="response">The response object.</param>
        /// <returns>Returns the error type for the response.</returns>
        public static String GetErrorType(this ResponseBase response)
        {
            // Same precedence as GetErrorMessage: the top-level ErrorType first, then the nested
            // Error.ErrorType.
            if (!response.ErrorType.HasValue())
            {
                if (response.Error?.ErrorType != null && response.Error.ErrorType.HasValue())
                {
                    return response.Error.ErrorType;
                }
            }

            return response.ErrorType;
        }

        /// <summary>
        /// Gets the error code for the response.
        /// </summary>
        /// <param name="response">The response object.</param>
        /// <returns>Returns the error code for the response. If no error code could be found, it will return null.</returns>
        public static Int32? GetErrorCode(this ResponseBase response)
        {
            // Order sets precedence: the nested Error.ErrorCode wins over Code, and Code wins over
            // the top-level ErrorCode. GetCode reads Code first instead, so the two can return
            // different numbers for the same response.
            if (response.Error?.ErrorCode != null)
            {
                return response.Error.ErrorCode;
            }

            if (response.Code != null)
            {
                return response.Code;
            }

            return response.ErrorCode;
        }

        /// <summary>
        /// Gets the response code.
        /// </summary>
        /// <param name="response">The response object.</param>
        /// <returns>Returns the response code or null if no response code exists.</returns>
        public static Int32? GetCode(this ResponseBase response)
        {
            if (response.Code != null)
            {
                return response.Code;
            }

            if (response.Error != null)
            {
                if (response.Error.Code != null)
                {
                    return response.Error.Code;
                }
            }

            // Reached only when Code is null, so this returns null: callers get null when neither
            // Code nor Error.Code is set.
            return response.Code;
        }

        /// <summary>
        /// Determines if we have a valid error message from the backend.
        /// </summary>
        /// <param name="response">The error response from the server.</param>
        /// <returns>True if we have a valid error message.</returns>
        public static bool HasValidClientErrorMessage(this ResponseBase response)
        {
            // A null response is allowed here and yields no message, so the result is false.
            var errorMessage = response != null ? response.GetErrorMessage() : null;
            var errorCode = response?.GetErrorCode();
            // A listed code marks the message as generic even when the server sent text, so the
            // caller should show its own message instead.
            var isGenericErrorMessage = errorCode != null && Constants.ErrorCodes.ErrorCodesAlwaysConsideredAsGenericErrors.Contains(errorCode.Value);

            return errorMessage.HasValue() && !isGenericErrorMessage;
        }

        /// <summary>
        /// Determines whether the response is an authentication-related error.
        /// </summary>
        /// <param name="response">The response object.</param>
        /// <returns>Returns true if the response indicates an authentication error.</returns>
        public static bool IsAuthenticationError(this ResponseBase response)
        {
            var errorCode = response?.GetErrorCode();

            // Only codes 1018 and 1014 count as sign-in failures; a null code (no response, or no
            // code anywhere) falls to default and returns false.
            switch (errorCode)
            {
                case Constants.ErrorCodes.UserNotLoggedIn:
                case Constants.ErrorCodes.UserNotFound:
                    return true;

                default:
                    return false;
            }
        }
    }
}
