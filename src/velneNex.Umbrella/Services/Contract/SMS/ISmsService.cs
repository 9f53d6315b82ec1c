/*
 * Sends one text body to any number of phone numbers passed as params.
 */
using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella.Services.Contract.SMS
{
    public interface ISmsService
    {
        Task SendTextMessage(CancellationToken ct, string body, params string[] phoneNumbers);
    }
}
