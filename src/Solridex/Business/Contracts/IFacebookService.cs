/*
 * Facebook sign-in in two calls: Authenticate starts it, then ContinueAuthenticate takes the
 * untyped result and yields LoginResponseData.
 */
using Solridex.Business.Contracts;
using System.Threading;
using System.Threading.Tasks;
using UserData = Solridex.Business.Contracts.UserData;

namespace Solridex.Business.Contracts
{
	public interface IFacebookService
	{
		Task Authenticate(CancellationToken ct);
		Task<LoginResponseData> ContinueAuthenticate(CancellationToken ct, object authenticationResult);
	}
}
