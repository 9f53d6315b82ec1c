/*
 * Contract to report starting and stopping a story read; stopping also carries the part id and
 * position.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.Business.Contracts {
    /// <remarks/>
    public interface IPrometheusService {
        Task NotifyStartedReading(CancellationToken ct, StoryData story);
        Task NotifyStoppedReading(CancellationToken ct, string storyId, int partId, double readingPosition);
    }
}
