using System.Collections.Generic;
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
    /// Reads stories in full by id, for the library's change log.
    /// </summary>
    public class SolridexR2Provider
    {
        private readonly IRepositoryProvider _repositoryProvider;

        public SolridexR2Provider(IRepositoryProvider repositoryProvider)
        {
            _repositoryProvider = repositoryProvider.Validation().NotNull("repositoryProvider");
        }

        /// <summary>
        /// The stories with these ids; an empty list when there is none to read.
        /// </summary>
        public async Task<StoriesData> GetStories(CancellationToken ct, IEnumerable<string> storyIds)
        {
            var ids = storyIds.Safe().Where(id => id.HasValue()).Distinct().ToArray();
            if (ids.Length == 0)
            {
                return new StoriesData { Stories = new StoryData[0] };
            }

            var stories = await _repositoryProvider.GetAllStoriesByIds(ct, ids);
            return stories ?? new StoriesData { Stories = new StoryData[0] };
        }
    }
}
