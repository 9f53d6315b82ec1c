/*
 * Holds the screen for replying to one comment, built from the "Entity", "ExtraReplies",
 * "IsDirectCommentReply" and "InitialReplyCount" parameters. The "Replies" child list loads
 * through GetCommentAndReplies, which puts the parent comment first. The PostComment command sends
 * the text in ContentToPost through ExecutePostComment as a reply to that parent.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Presentation.Content.Comments;
using Solridex.Presentation.Extensions;

namespace Solridex.Presentation.Pages.Comments
{
	public class CommentReplyPageViewModel : ViewModelBase, IPostableInputViewModel
	{
		private CommentData ParentComment => this.GetRequiredParameter<CommentData>("Entity");

		private CommentData[] ExtraReplies => this.GetParameter<CommentData[]>("ExtraReplies");

		private bool IsDirectReply => this.GetRequiredParameter<bool>("IsDirectCommentReply");

		private int InitialReplyCount => this.GetRequiredParameter<int>("InitialReplyCount");

		public CommentReplyPageViewModel()
		{
			Build(builder => builder
				.Children(children => children
					.Add("Replies", () => new CommentListViewModel(
						GetCommentAndReplies,
						new CommentListIdentity(
							CommentListType.Replies,
							comment => comment.ParentId == ParentComment.CommentId
						),
						InitialReplyCount
					))
				)
				.Properties(properties => properties
					.Attach("ContentToPost", () => "")
					.Attach("IsDirectReply", () => IsDirectReply)
					.AttachUserCommand("PostComment", ct => this.PostAndClearContent<CommentReplyPageViewModel, CommentData>(ct, ExecutePostComment))
				)
			);
		}

		public IDynamicProperty<string> ContentToPost => this.GetProperty<string>("ContentToPost");

		private async Task<CommentData> ExecutePostComment(CancellationToken ct, string content)
		{
			return await this.BusinessServices()
				.Comments
				.PostReply(ct, ParentComment.CommentId, content);
		}

		private async Task<PagedComments> GetCommentAndReplies(CancellationToken ct)
		{
			if (IsDirectReply)
			{
				// For a direct reply nothing is fetched: the parent comes first, followed by any
				// ExtraReplies, so one extra reply gives two items. Safe() is used because
				// ExtraReplies is read as an optional parameter.
				var nextUrl = new[] { ParentComment }.Concat(ExtraReplies.Safe()).ToArray();
				return new PagedComments(null, nextUrl);
			}
			else
			{
				// The service returns the parent together with its replies and a NextUrl. The
				// parent goes first and its replies follow, so a parent with two replies gives
				// three items, and NextUrl is passed on.
				var commentWithReplies =
				 await
					 this.BusinessServices()
						 .Comments
						 .GetCommentWithReplies(ct, ParentComment.CommentId);


				return new PagedComments(
					nextUrl: commentWithReplies.NextUrl,
					items: new[] { commentWithReplies }.Concat(commentWithReplies.Replies.Safe()).ToArray()
					);
			}
		}
	}
}
