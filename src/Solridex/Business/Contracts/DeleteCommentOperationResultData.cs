using System.Diagnostics.CodeAnalysis;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// DeleteCommentOperationResultData response data
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class DeleteCommentOperationResultData : ResponseBase
	{
	}
}
