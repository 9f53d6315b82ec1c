/*
 * Turns a WebAuthenticationResult into a ConnectionResponse. Success yields the response plus an
 * optional token taken from the response data, user cancellation yields null, and an HTTP error or
 * any other status throws.
 */
using ApplicationFramework.Contracts;
using ApplicationFramework.Exceptions;
using velneNex.Umbrella.Extensions;
using System;
using System.Linq;
using Windows.Security.Authentication.Web;

namespace ApplicationFramework.Extensions
{
	public static class WebAuthenticationResultExtensions
	{
		public static ConnectionResponse ToConnectionResponse(
			this WebAuthenticationResult result, 
			string providerName = "Unknown", 
			string accessTokenParameter = null,
			bool requiresDecoding = false)
		{
			switch (result.ResponseStatus)
			{
				case WebAuthenticationStatus.ErrorHttp:
					throw new ExternalAuthenticationResponseException(result.ResponseErrorDetail, result.ResponseData);
				case WebAuthenticationStatus.Success:
					
					// Extract the token value from the url after the parameter.
					string token = null;

					if (accessTokenParameter.HasValue())
					{
						// Decoding affects only the token search; the ConnectionResponse keeps the
						// undecoded ResponseData.
						var responseData = (requiresDecoding) ? Uri.UnescapeDataString(result.ResponseData) : result.ResponseData;

						// For example, with a#access_token=abc&expires_in=5 and the parameter
						// access_token, the case-insensitive match is found, the text after the =
						// is abc&expires_in=5, and splitting at & keeps abc.
						var accessTokenParameterLocation = responseData.IndexOf(accessTokenParameter + "=", StringComparison.OrdinalIgnoreCase);
						if (accessTokenParameterLocation >= 0)
						{
							token = responseData
									.Substring(accessTokenParameterLocation + accessTokenParameter.Length + 1)
									.Split('&')
									.FirstOrDefault();
						}
					}
					return new ConnectionResponse(providerName, result.ResponseData, token);
				case WebAuthenticationStatus.UserCancel:
					// Callers must treat null as a cancelled sign-in.
					return null;
				default:
					throw new NotSupportedException("Unknown response status.");
			}
		}
	}
}
