using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// Reply to following or unfollowing users.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class FollowPeopleResultData
		: ResponseBase
	{
		/// <summary>
		/// Parameterless constructor used when deserializing from JSON.
		/// </summary>
		public FollowPeopleResultData()
		{ }
	}
}
