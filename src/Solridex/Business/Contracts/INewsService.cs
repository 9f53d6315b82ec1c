/*
 * Contract that loads news feeds, ten items by default, optionally up to a newest item id.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.Business.Contracts {
    /// <remarks/>
    public interface INewsService {
        Task<FeedsData> GetFeeds(CancellationToken ct, int limit = 10, string newestId = null);
    }
}
