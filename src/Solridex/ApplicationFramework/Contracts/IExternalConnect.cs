/*
 * External sign-in in two calls: Connect starts it, then ContinueConnect turns an untyped result
 * into a ConnectionResponse.
 */
using System.Threading;
using System.Threading.Tasks;
using UserData = Solridex.Business.Contracts.UserData;

namespace ApplicationFramework.Contracts
{
	public interface IExternalConnect
	{
		string ProviderName { get; }
		Task Connect(CancellationToken ct);
		Task<ConnectionResponse> ContinueConnect(CancellationToken ct, object connectionResult);
	}
}
