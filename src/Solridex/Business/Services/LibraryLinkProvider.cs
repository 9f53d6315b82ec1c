using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using Solridex.Business.Contracts;
using Solridex.Business.Extensions;
using Solridex.Business.Repositories;

namespace Solridex.Business.Services
{
    /// <summary>
    /// The pages of the signed-in user's library, as lists of stories to download.
    /// </summary>
    public class LibraryLinkProvider
    {
        private readonly IRepositoryProvider _repositoryProvider;
        private readonly IAuthenticationService _authenticationService;

        public LibraryLinkProvider(IRepositoryProvider repositoryProvider, IAuthenticationService authenticationService)
        {
            _repositoryProvider = repositoryProvider.Validation().NotNull("repositoryProvider");
            _authenticationService = authenticationService.Validation().NotNull("authenticationService");
        }

        /// <summary>
        /// The first page (of <paramref name="limit"/> stories) of the library, without the
        /// stories changed after <paramref name="greatestLastModifiedFilter"/>; the next pages
        /// come from its next url. Empty when signed out.
        /// </summary>
        public async Task<StoriesData> GetAllLibraryStories(CancellationToken ct, DateTimeOffset greatestLastModifiedFilter, int limit)
        {
            var user = await _authenticationService.GetCurrentUser(ct);
            if (user == null)
            {
                return new StoriesData { Stories = new StoryData[0] };
            }

            var library = await _repositoryProvider.GetStoriesInLibrary(ct, user.SafeUsername, 0, limit);
            var stories = (library?.StoriesInLibrary).Safe()
                .Where(story => story.LastPublishedPart == null || story.LastPublishedPart.LastModified <= greatestLastModifiedFilter)
                .ToArray();

            return new StoriesData
            {
                Stories = stories,
                Total = library?.NumberOfStoriesInLibrary ?? stories.Length,
                NextUrl = library?.NextUrl,
            };
        }
    }
}
