/*
 * One page of a user's activity feed, filled by JSON key; the internal setters keep every property
 * read-only outside this assembly.
 */
using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// A page of a user's activity feed.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class ActivityData
		: ResponseBase
		, IPagedResponse
	{
		[JsonProperty("feed")]
		public FeedData[] Feeds { get; internal set; }

		[JsonProperty("total")]
		public int Total { get; internal set; }

		/// <summary>
		/// Null when the reply carries no "nextUrl".
		/// </summary>
		[JsonProperty("nextUrl")]
		public string NextUrl { get; internal set; }

		public ActivityData()
		{ }
	}
}
