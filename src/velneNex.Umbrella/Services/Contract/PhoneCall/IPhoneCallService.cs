/*
 * Places a call, either directly or as a cancellable task, and checks whether a number can be
 * called.
 */
using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella.Services.Contract.PhoneCall
{
	public interface IPhoneCallService
	{
		void Call(string phoneNumber, string displayName);

        Task Call(CancellationToken ct, string phoneNumber, string displayName);

        Task<bool> CanCall(CancellationToken ct, string phoneNumber);
	}
}
