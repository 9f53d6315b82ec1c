/*
 * One home module: Type, read from "type" as a ModuleDataType, tells which members of Data the
 * server fills.
 */
using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// A module of the home screen.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class ModuleData
	{
		[JsonProperty("type")]
		public ModuleDataType Type { get; internal set; }

		/// <summary>
		/// Null when the module has no "data".
		/// </summary>
		[JsonProperty("data")]
		public ModuleContentData Data { get; internal set; }

		public ModuleData()
		{ }
	}
}
