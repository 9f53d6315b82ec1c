using System.Threading.Tasks;
using Solridex.Business.Entities;
using Windows.Storage;

namespace Solridex.Business.Repositories
{
    /// <summary>
    /// The reading statistics of the stories, kept in the application's local settings (one
    /// value per story).
    /// </summary>
    public class StoryStatsRepository
    {
        private const string ContainerName = "StoryStats";

        /// <summary>
        /// The statistics of a story; null when it was never read on this device.
        /// </summary>
        public Task<StoryStats> Get(string storyId)
        {
            object value;
            var container = GetContainer();
            if (storyId == null || !container.Values.TryGetValue(storyId, out value) || value == null)
            {
                return Task.FromResult<StoryStats>(null);
            }

            return Task.FromResult(new StoryStats { Id = storyId, ViewCount = System.Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture) });
        }

        public Task CreateOrUpdate(StoryStats storyStats)
        {
            GetContainer().Values[storyStats.Id] = storyStats.ViewCount;
            return Task.CompletedTask;
        }

        private static ApplicationDataContainer GetContainer()
        {
            return ApplicationData.Current.LocalSettings.CreateContainer(ContainerName, ApplicationDataCreateDisposition.Always);
        }
    }
}
