/*
 * Builds YouTube watch and thumbnail URLs from a video id, opens the watch URL through the
 * injected scheduler, and hands search requests straight to the repository provider. The URL
 * helpers have no state; only playing and searching use the injected dependencies.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Contracts;
using Solridex.Business.Extensions;
using Solridex.Business.Repositories;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using Windows.Foundation;
using Windows.System;
using HtmlAgilityPack;
using Newtonsoft.Json;
using Windows.Storage;
using velneNex.Umbrella.Services.Contract;

namespace Solridex.Business.Services
{
    public class GoogleService : IGoogleService
    {
        private readonly IRepositoryProvider _repositoryProvider;

        /// <summary>
        /// Scheduler that PlayYoutubeVideo runs the system launcher call on.
        /// </summary>
        private readonly IScheduler _dispatcher;

        #region Constructor
        public GoogleService(IRepositoryProvider repositoryProvider
            , IScheduler dispatcher)
        {
            _repositoryProvider = repositoryProvider.Validation().NotNull("repositoryProvider");
            _dispatcher = dispatcher.Validation().NotNull("dispatcher");
        }
        #endregion

        #region IGoogleService

        /// <summary>
        /// Returns null when the id has no value; otherwise the id is put into the watch URL with
        /// invariant culture, so id "abc" gives a URL ending in "watch?v=abc".
        /// </summary>
        public string GetYoutubeVideoPlayUrl(string youtubeId)
        {
            if (!youtubeId.HasValue())
                return null;

            return "https://www.youtube.com/watch?v={0}".InvariantCultureFormat(youtubeId);
        }

        /// <summary>
        /// Same null rule as the play URL; id "abc" gives the default-size thumbnail path ending in
        /// "/vi/abc/default.jpg".
        /// </summary>
        public string GetYoutubeVideoThumbnailUrl(string youtubeId)
        {
            if (!youtubeId.HasValue())
                return null;

            return "https://img.youtube.com/vi/{0}/default.jpg".InvariantCultureFormat(youtubeId);
        }
        #endregion

        /// <summary>
        /// The launch runs through _dispatcher, and the token the scheduler passes in cancels the
        /// launch task. If the id has no value, the play URL is null and the Uri constructor throws
        /// before anything launches.
        /// </summary>
        public async Task PlayYoutubeVideo(CancellationToken ct, string youtubeId)
        {
            await _dispatcher.Run(
                ct2 =>
                {
                    return Windows.System.Launcher.LaunchUriAsync(new Uri(GetYoutubeVideoPlayUrl(youtubeId))).AsTask(ct2);
                }, ct);
        }

        /// <summary>
        /// Pure delegation: pageToken defaults to null and maxResults to 50.
        /// </summary>
        public Task<YoutubeSearchResponseData> SearchYoutube(CancellationToken ct, string query, string pageToken = null, int maxResults = 50)
        {
            return _repositoryProvider.SearchYoutube(ct, query, pageToken, maxResults);
        }
    }
}
