/*
 * Shares a title, description and content through one cancellable call.
 */
using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella.Services.Contract.Share
{
    public interface IShareService
    {
        Task Share(CancellationToken ct, string title, string description, string content);
    }
}
