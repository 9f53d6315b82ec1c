/*
 * Sends an email; every argument except the token is optional and defaults to null.
 */
using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella.Services.Contract.Email
{
	public interface IEmailService
	{
		Task Send(CancellationToken ct, string subject = null, string body = null, string[] to = null, string[] cc = null);
	}
}
