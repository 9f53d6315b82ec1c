using System;
using System.Threading;
using System.Threading.Tasks;
using CommonServiceLocator;
using Solridex.Business.Contracts;
using Solridex.Business.Extensions;
using Solridex.Business.Repositories;
using velneNex.Umbrella.Extensions;

namespace Solridex.Business.Services
{
    /// <summary>
    /// Represents a social service to manage news backend calls
    /// </summary>
    public class NewsService : INewsService
    {
        private readonly IRepositoryProvider _repositoryProvider;
        private readonly IAuthenticationService _authenticationService;

        /// <summary>
        /// Initializes a new instance of the <see cref="NewsService"/> class.
        /// </summary>
        /// <param name="repositoryProvider">The repository provider.</param>
        /// <param name="authenticationService">The authentication service.</param>
        public NewsService(IRepositoryProvider repositoryProvider, IAuthenticationService authenticationService)
        {
            _repositoryProvider = repositoryProvider.Validation().NotNull("repositoryProvider");
            _authenticationService = authenticationService.Validation().NotNull("authenticationService");
        }

        /// <summary>
        /// Gets paginated news feeds for current user
        /// </summary>
        /// <param name="ct">The cancellation token.</param>
        /// <param name="limit">The limit of feeds to return. Not required, defaults to 10.</param>
        /// <param name="newestId">The newest feed identifier. Not required unless being paginated beyond the latest batch.</param>
        /// <returns></returns>
        public async Task<FeedsData> GetFeeds(CancellationToken ct, int limit = 10, string newestId = null)
        {
            var user = await _authenticationService.GetCurrentUser(ct);
            return await _repositoryProvider.GetFeeds(ct, user.SafeUsername, limit, newestId);
        }
    }
}
