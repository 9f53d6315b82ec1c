using velneNex.Umbrella.Extensions;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// A page of comments, with the address of the next page.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	public class PagedComments
	{
		/// <summary>
		/// A page whose total item count is unknown (-1).
		/// </summary>
		public PagedComments(string nextUrl, CommentData[] items)
			: this(-1, nextUrl, items)
		{
		}

		public PagedComments(int totalItemCount, string nextPageUrl, CommentData[] items)
		{
			TotalItemCount = totalItemCount;
			NextPageUrl = nextPageUrl;
			Items = items ?? new CommentData[0];
		}

		/// <summary>
		/// The comments of this page, never null.
		/// </summary>
		public CommentData[] Items { get; }

		public string NextPageUrl { get; }

		/// <summary>
		/// The number of comments of the whole list, or -1 when unknown.
		/// </summary>
		public int TotalItemCount { get; }

		/// <summary>
		/// Whether another page can be fetched (a whitespace-only url counts as none).
		/// </summary>
		public bool HasNextPageUrl => NextPageUrl.HasValueTrimmed();
	}
}
