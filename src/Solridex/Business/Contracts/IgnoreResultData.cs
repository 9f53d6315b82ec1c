using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// IgnoreResultData response data
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class IgnoreResultData : ResponseBase
	{
		/// <summary>
		/// The list of users ids that the current user is ignoring.
		/// </summary>
		[JsonProperty("list")]
		public string[] UserIds { get; internal set; }

		/// <summary>
		/// whether the current user can interact.
		/// </summary>
		[JsonProperty("can_interact")]
		public bool? CanInteract { get; internal set; }
	}
}
