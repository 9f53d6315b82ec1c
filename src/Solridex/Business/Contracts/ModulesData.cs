/*
 * Top of the home screen data: each ModuleData in Modules holds its Type and content, and NextUrl
 * gives the address of the next page of modules.
 */
using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// A page of home modules.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class ModulesData
		: ResponseBase
		, IPagedResponse
	{
		[JsonProperty("modules")]
		public ModuleData[] Modules { get; internal set; }

		[JsonProperty("nextUrl")]
		public string NextUrl { get; internal set; }

		public ModulesData()
		{ }
	}
}
