/*
 * A list of TagData read from the tags key, together with a nextUrl string, in the same shape as
 * the users list in UsersData.
 */
using Newtonsoft.Json;
using velneNex.Umbrella;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	[Bindable]
	[Immutable]
	[InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class TagsData : ResponseBase
	{
		#region Properties

		[JsonProperty("nextUrl")]
		public string NextUrl { get; internal set; }
		[JsonProperty("tags")]
		public TagData[] Tags { get; internal set; }

		#endregion
	}
}
