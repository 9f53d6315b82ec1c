/*
 * Lets a news tab be refreshed on demand, with cancellation through the token.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.Presentation.Content.News {
    /// <remarks/>
    public interface IRefreshableNewsTabViewModel {
        Task ExecuteManualRefresh(CancellationToken ct);
    }
}
