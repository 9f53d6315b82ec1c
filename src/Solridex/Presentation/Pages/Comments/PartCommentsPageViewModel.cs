/*
 * Shows the comments at the end of one story part and lets the user post a new one. The "Comments"
 * child list is loaded by GetPartComments and matched by the part's id. The PostComment command
 * sends ContentToPost through ExecutePostComment as a comment on the same part.
 */
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Presentation.Activities;
using Solridex.Presentation.Content.Comments;
using Solridex.Presentation.Extensions;

namespace Solridex.Presentation.Pages.Comments
{
	public class PartCommentsPageViewModel : ViewModelBase, IPostableInputViewModel
	{
		private PartData Part => this.GetParameter<PartData>();

		/// <summary>
		/// Gives the part id as an invariant-culture string, which the list filter, posting and
		/// loading all use.
		/// </summary>
		private string CurrentStoryPartId => Part.Id.ToStringInvariant();

		public PartCommentsPageViewModel()
		{
			Build(builder => builder
				.Properties(properties => properties
					.Attach("ContentToPost", () => "")
					.AttachUserCommand("PostComment", ct => this.PostAndClearContent<PartCommentsPageViewModel, CommentData>(ct, ExecutePostComment))
				)
				.Children(children => children
					.Add("Comments", () => new CommentListViewModel(
						GetPartComments,
						new CommentListIdentity(
							CommentListType.EndOfPart,
							comment => comment.PartId == CurrentStoryPartId
						),
						Part.CommentCount
					))
				)
			);
		}

		public IDynamicProperty<string> ContentToPost => this.GetProperty<string>("ContentToPost");

		private async Task<CommentData> ExecutePostComment(CancellationToken ct, string content)
		{
			return await this.BusinessServices()
				.Comments
				.PostPartComment(ct, CurrentStoryPartId, content);
		}

		private Task<PagedComments> GetPartComments(CancellationToken ct)
		{
			// Returns the service task directly instead of awaiting it, so the list gets the
			// part's comments just as the service pages them.
			return this.BusinessServices()
				.Comments
				.GetPartComments(ct, CurrentStoryPartId);
		}
	}
}
