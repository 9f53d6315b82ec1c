/*
 * The items of a home module, reached through ModuleContentData.Items, arrive as separate arrays
 * for stories, reading lists and users, plus the address of the next page.
 */
using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// A page of the items of a home module.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class ModuleItemsData
		: ResponseBase
		, IPagedResponse
	{
		[JsonProperty("stories")]
		public StoryData[] Stories { get; internal set; }

		[JsonProperty("lists")]
		public ReadingListData[] ReadingLists { get; internal set; }

		[JsonProperty("users")]
		public UserData[] Users { get; internal set; }

		/// <summary>
		/// Null when "nextUrl" is absent.
		/// </summary>
		[JsonProperty("nextUrl")]
		public string NextUrl { get; internal set; }

		public ModuleItemsData()
		{ }
	}
}
