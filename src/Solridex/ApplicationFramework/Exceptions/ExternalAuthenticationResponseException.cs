/*
 * Carries the provider's error code and raw response from a failed web authentication; the message
 * formats the code invariantly, so 404 ends it as "error code 404.".
 */
using velneNex.Umbrella.Extensions;

namespace ApplicationFramework.Exceptions
{
	public class ExternalAuthenticationResponseException : ExternalAuthenticationException
	{
		public uint ErrorCode { get; private set; }
		public string Response { get; private set; }

		public ExternalAuthenticationResponseException(uint errorCode, string responseData) 
			: base("The external connection provider returned error code " + errorCode.ToStringInvariant() + ".")
		{
			ErrorCode = errorCode;
			Response = responseData;
		}
	}
}
