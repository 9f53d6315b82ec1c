/*
 * Wraps the per-story outcome of removing stories from the archive, next to the ResponseBase
 * fields of the reply.
 */
using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// Reply to removing stories from the archive.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class DeleteArchivedStoriesResponseData
		: ResponseBase
	{
		/// <summary>
		/// Null when the reply has no "results" key.
		/// </summary>
		[JsonProperty("results")]
		public DeleteArchivedStoriesResultsData Results { get; internal set; }

		public DeleteArchivedStoriesResponseData()
		{ }
	}
}
