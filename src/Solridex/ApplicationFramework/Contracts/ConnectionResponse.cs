/*
 * Immutable result of an external connection: the provider name, the raw response text and the
 * access token, which is null when no token was extracted.
 */
using velneNex.Umbrella;

namespace ApplicationFramework.Contracts
{
	[Immutable]
	public class ConnectionResponse
	{
		public ConnectionResponse(string providerName, string response, string token)
		{
			ProviderName = providerName;
			Response = response;
			AccessToken = token;
		}

		public string AccessToken { get; }
		public string ProviderName { get; }
		public string Response { get; }
	}
}
