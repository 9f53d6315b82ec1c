using Newtonsoft.Json;
using System;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// The change to a part in a library.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class LibraryChangePartData
	{
		/// <summary>
		/// The ID of the part that was changed.
		/// </summary>
		[JsonProperty("id")]
		public int PartId { get; internal set; }

		/// <summary>
		/// The operation perfromed on the part. Either "removed", "added", or null if it was reordered.
		/// </summary>
		[JsonProperty("op")]
		public string Operation { get; internal set; }

		/// <summary>
		/// The new position for the part.
		/// </summary>
		[JsonProperty("position")]
		public double Position { get; internal set; }

		/// <summary>
		/// The date the part was added to the library.
		/// </summary>
		[JsonProperty("dateAdded")]
		public DateTimeOffset? DateAdded { get; internal set; }

		/// <summary>
		/// The name of the writer of the part.
		/// </summary>
		[JsonProperty("writer")]
		public string WriterName { get; internal set; }

		/// <summary>
		/// The story title.
		/// </summary>
		[JsonProperty("title")]
		public string Title { get; internal set; }

		/// <summary>
		/// The part cover URL.
		/// </summary>
		[JsonProperty("cover_url")]
		public string CoverUrl { get; internal set; }
	}
}
