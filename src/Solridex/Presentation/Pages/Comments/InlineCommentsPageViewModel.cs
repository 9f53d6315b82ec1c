/*
 * Shows the comments on one paragraph of a part and lets the user post a new one there. The list
 * loads through GetInlineComments and is seeded with the paragraph's comment count. Posting goes
 * through ExecutePostComment. Both calls use the same PartId and Paragraph.Id that the list's
 * identity filter compares, so a newly posted comment matches this list.
 */
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Presentation.Light;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Presentation.Activities;
using Solridex.Presentation.Content.Comments;
using Solridex.Presentation.Extensions;

namespace Solridex.Presentation.Pages.Comments
{
	public class InlineCommentsPageViewModel : ViewModelBase, IPostableInputViewModel
	{
		/// <summary>
		/// Compared by plain string equality with each comment's PartId, so it must be formatted
		/// the same way the service returns it.
		/// </summary>
		private string PartId => this.GetRequiredParameter<string>("PartId");

		/// <summary>
		/// Paragraph is read as an optional parameter, yet its Id, Text and CommentCount are used
		/// throughout, so callers must always supply it.
		/// </summary>
		private ParagraphInfo Paragraph => this.GetParameter<ParagraphInfo>();

		public InlineCommentsPageViewModel()
		{
			Build(builder => builder
				.Children(children => children
					.Add("Comments", () => new CommentListViewModel(
						GetInlineComments,
						new CommentListIdentity(
							CommentListType.Inline,
							comment => comment.PartId == PartId && comment.SafeParagraphId == Paragraph.Id
						),
						Paragraph.CommentCount
					))
				)
				.Properties(properties => properties
					.Attach("ContentToPost", () => "")
					.Attach("HighlightedText", () => Paragraph.Text)
					.AttachUserCommand("PostComment", ct => this.PostAndClearContent<InlineCommentsPageViewModel, CommentData>(ct, ExecutePostComment))
				)
			);
		}

		public IDynamicProperty<string> ContentToPost => this.GetProperty<string>("ContentToPost");

		private async Task<CommentData> ExecutePostComment(CancellationToken ct, string content)
		{
			// Sends 0 and the full text length as the range, so a 120-character paragraph gives 0
			// and 120, covering all of the highlighted text.
			return await this.BusinessServices()
				.Comments
				.PostInlineComment(ct, PartId, Paragraph.Id, content, 0, Paragraph.Text.Length);
		}

		private Task<PagedComments> GetInlineComments(CancellationToken ct)
		{
			// Returns the service task directly without awaiting, so any failure surfaces to the
			// list's caller.
			return this.BusinessServices()
				.Comments
				.GetInlineComments(ct, PartId, Paragraph.Id);
		}
	}
}
