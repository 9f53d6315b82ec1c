/*
 * Reached through DeleteArchivedStoriesResponseData.Results, it separates the ids of the stories
 * removed from the failures reported under "failed".
 */
using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// Per-story outcome of an archive removal.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class DeleteArchivedStoriesResultsData
	{
		/// <summary>
		/// Null, not empty, when "success" is absent.
		/// </summary>
		[JsonProperty("success")]
		public int[] StoriesSuccessfullyRemoved { get; internal set; }

		[JsonProperty("failed")]
		public FailedDeleteArchivesData FailedRemovals { get; internal set; }

		public DeleteArchivedStoriesResultsData()
		{ }
	}
}
