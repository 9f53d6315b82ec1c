using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Newtonsoft.Json;
using velneNex.Umbrella.Extensions;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// FeedsData response data
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class FeedsData
		: ResponseBase
		, IPagedResponse
	{
		/// <summary>
		/// The list of story group feeds.
		/// </summary>
		[JsonProperty("feed")]
		public FeedData[] Feeds { get; internal set; }

		/// <summary>
		/// The total number of story group feeds.
		/// </summary>
		[JsonProperty("total")]
		public int Total { get; internal set; }

		/// <summary>
		/// Whether the current page of story group items contains all the items
		/// available.
		/// </summary>
		[JsonProperty("has_more")]
		public bool HasMore { get; internal set; }

		/// <summary>
		/// The URL to retrieve the next page of data.
		/// </summary>
		[JsonProperty("nextUrl")]
		public string NextUrl { get; internal set; }

		#region .ctor

		/// <summary>
		/// Parameterless constructor used when deserializing from JSON.
		/// </summary>
		public FeedsData()
		{ }

		/// <summary>
		/// Merges several pages into one: feeds keep page order, and paging values come from the
		/// last page.
		/// </summary>
		public FeedsData(FeedsData[] feedPages)
		{
			// A page with a null Feeds array would make SelectMany throw.
			this.Feeds = feedPages.SelectMany(feedPage => feedPage.Feeds).ToArray();
			var lastPage = feedPages.LastOrDefault();
			// An empty page array gives Total 0, HasMore false and no NextUrl.
			this.Total = lastPage?.Total ?? 0;
			this.NextUrl = lastPage?.NextUrl;
			this.HasMore = lastPage?.HasMore ?? false;
		}

		#endregion

		/// <summary>
		/// NextUrl is not compared, so pages that differ only in their next link count as equal.
		/// </summary>
		private static readonly Func<FeedsData, System.Collections.Generic.IEnumerable<object>> Fields = obj =>
		new object[]
			{
					obj.Feeds,
					obj.Total,
					obj.HasMore
			};

		/// <summary>Does this instance equal the specified object.</summary>
		/// <param name="obj">The object to compare to.</param>
		/// <returns>Whether this instance equals the specified object</returns>
		public override bool Equals(object obj)
		{
			return this.Equality().Equal(obj, Fields);
		}

		/// <summary>
		/// Hash code.
		/// </summary>
		/// <returns>Hash code of this object.</returns>
		public override int GetHashCode()
		{
			// Hashes only Total, a field Equals also compares, so equal instances still hash
			// alike.
			return this.Total.GetHashCode();
		}
	}
}
