using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// Data Object for edit story errors.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class EditStoryErrorsData
	{
		/// <summary>
		/// More than 3 categories were selected.
		/// </summary>
		[JsonProperty("terms")]
		public string Terms { get; internal set; }

		/// <summary>
		/// No category was selected.
		/// </summary>
		[JsonProperty("category1")]
		public string Category { get; internal set; }

		/// <summary>
		/// No language was selected.
		/// </summary>
		[JsonProperty("language")]
		public string Language { get; internal set; }

		/// <summary>
		/// No title was selected.
		/// </summary>
		[JsonProperty("title")]
		public string Title { get; internal set; }

		/// <summary>
		/// No description was selected.
		/// </summary>
		[JsonProperty("description")]
		public string Description { get; internal set; }

		/// <summary>
		/// The text was not analyzed yet.
		/// </summary>
		[JsonProperty("textids")]
		public string TextIds { get; internal set; }

		/// <summary>
		/// Invalid text format.
		/// </summary>
		[JsonProperty("text")]
		public string Text { get; internal set; }

		/// <summary>
		/// Youtube parse error.
		/// </summary>
		[JsonProperty("youtube")]
		public string Youtube { get; internal set; }

		/// <summary>
		/// Photo has invalid format.
		/// </summary>
		[JsonProperty("photos")]
		public string Photos { get; internal set; }

		/// <summary>
		/// Story flagrant.
		/// </summary>
		[JsonProperty("flag1")]
		public string Flag { get; internal set; }

		/// <summary>
		/// Problem with text contents
		/// Empty files, containing rich text (bad tags), or just empty tags.
		/// </summary>
		[JsonProperty("blank")]
		public string Blank { get; internal set; }
	}
}
