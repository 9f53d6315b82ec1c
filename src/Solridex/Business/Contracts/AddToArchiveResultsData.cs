/*
 * Reached through AddToArchiveResponseData.Results, it splits the stories of an archive request
 * into the ids accepted and the failures reported under "failed".
 */
using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// Per-story outcome of an archive request.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class AddToArchiveResultsData
	{
		/// <summary>
		/// Stays null, not empty, when the reply has no "success" key.
		/// </summary>
		[JsonProperty("success")]
		public int[] StoriesSuccessfullyAdded { get; internal set; }

		[JsonProperty("failed")]
		public FailedArchivedStoriesData FailedAdditions { get; internal set; }

		public AddToArchiveResultsData()
		{ }
	}
}
