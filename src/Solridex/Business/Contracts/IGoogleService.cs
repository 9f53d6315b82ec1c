/*
 * Contract for YouTube search, paged by a page token with maxResults defaulting to 50, plus
 * thumbnail and play URLs built from a video id and a call to play a video.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.Business.Contracts {
    /// <remarks/>
    public interface IGoogleService {
        Task<YoutubeSearchResponseData> SearchYoutube(CancellationToken ct, string query, string pageToken = null, int maxResults = 50);
        string GetYoutubeVideoThumbnailUrl(string youtubeId);
        string GetYoutubeVideoPlayUrl(string youtubeId);
        Task PlayYoutubeVideo(CancellationToken ct, string youtubeId);
    }
}
