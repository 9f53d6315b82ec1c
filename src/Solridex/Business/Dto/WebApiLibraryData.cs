using System.Linq;
using Newtonsoft.Json;
using velneNex.Umbrella.Extensions;
using Solridex.Business.Contracts;

namespace Solridex.Business.Dto
{
	/// <summary>
	/// The user's whole library as read from the server.
	/// </summary>
	public class WebApiLibraryData
	{
		[JsonProperty("stories")]
		public StoryData[] Stories { get; set; }

		[JsonProperty("last_sync_timestamp")]
		public long LastSyncTimestamp { get; set; }

		/// <summary>
		/// The library as changes from an empty library: every story added.
		/// </summary>
		public LibraryChangesData Convert()
		{
			var stories = Stories.Safe().ToArray();
			return new LibraryChangesData
			{
				Changes = stories.Select(story => new LibraryChangeData { Id = story.Id, Operation = "ADD", Title = story.Title, CoverUrl = story.Cover, DateAdded = story.DateAdded }).ToArray(),
				LastSyncTimestamp = LastSyncTimestamp,
				Updated = stories,
				CurrentToken = LastSyncTimestamp.ToStringInvariant(),
			};
		}
	}
}
