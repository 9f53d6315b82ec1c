/*
 * Adds fetching the user's email from an access token, such as ConnectionResponse.AccessToken.
 */
using Solridex.Business.Contracts;
using System.Threading;
using System.Threading.Tasks;
using UserData = Solridex.Business.Contracts.UserData;

namespace ApplicationFramework.Contracts
{
	public interface IFacebookConnect : IExternalConnect
	{
		Task<string> GetUserEmail(CancellationToken ct, string accessToken);
	}
}
