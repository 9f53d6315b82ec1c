namespace Solridex.Business.Entities
{
    /// <summary>
    /// How often a story was opened for reading on this device.
    /// </summary>
    public class StoryStats
    {
        public string Id { get; set; }

        public int ViewCount { get; set; }
    }
}
