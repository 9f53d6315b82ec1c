namespace Solridex.Business.Repositories
{
    public static class StoryStatsRepositoryProviderExtensions
    {
        /// <summary>
        /// The repository of the stories' reading statistics on this device.
        /// </summary>
        public static StoryStatsRepository StoryStatsRepository(this IRepositoryProvider repositoryProvider)
        {
            return new StoryStatsRepository();
        }
    }
}
