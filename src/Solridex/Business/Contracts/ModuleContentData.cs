using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// The content of a home module; which members are set depends on the module type.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class ModuleContentData
	{
		[JsonProperty("items")]
		public ModuleItemsData Items { get; internal set; }

		[JsonProperty("tracking")]
		public ModuleTrackingData Tracking { get; internal set; }

		[JsonProperty("user")]
		public UserData User { get; internal set; }

		[JsonProperty("list")]
		public ReadingListData List { get; internal set; }

		[JsonProperty("tag")]
		public TagData Tag { get; internal set; }

		[JsonProperty("story")]
		public StoryData Story { get; internal set; }

		/// <summary>
		/// Parameterless constructor used when deserializing from JSON.
		/// </summary>
		public ModuleContentData()
		{ }
	}
}
