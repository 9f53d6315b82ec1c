using System.Diagnostics.CodeAnalysis;
using Umbrella.Web;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// ErrorResponseData response data
	/// </summary>
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class ErrorResponseData : ResponseBase
	{
	}
}
