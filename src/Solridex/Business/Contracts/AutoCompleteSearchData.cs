using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// Response data for an auto-complete search suggestion.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class AutoCompleteSearchData : ResponseBase
	{
		/// <summary>
		/// Gets the auto search suggestion label.
		/// </summary>
		[JsonProperty("label")]
		public string Label { get; internal set; }

		/// <summary>
		/// Gets the auto search suggestion value.
		/// </summary>
		[JsonProperty("value")]
		public string Value { get; internal set; }

		/// <summary>
		/// Gets the auto search suggestion type.
		/// </summary>
		[JsonProperty("type")]
		public string Type { get; internal set; }

		/// <summary>
		/// Gets the auto search suggestion image.
		/// </summary>
		[JsonProperty("image")]
		public string Image { get; internal set; }

		/// <summary>
		/// Gets the auto search suggestion full image.
		/// </summary>
		[JsonProperty("image_full")]
		public string ImageFull { get; internal set; }

		/// <summary>
		/// Gets the auto search suggestion category.
		/// </summary>
		[JsonProperty("category")]
		public string Category { get; internal set; }
	}
}
