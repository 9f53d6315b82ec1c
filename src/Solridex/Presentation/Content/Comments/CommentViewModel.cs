/*
 * Presents one comment. Delete and report permissions come from whether the signed-in user wrote
 * it, and a live reply count drives the derived reply flags. User commands delete, report, share
 * or open replies. Equality compares id, author, body and creation date, while the hash uses only
 * the id.
 */
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Patterns;
using velneNex.Umbrella.Presentation;
using velneNex.Umbrella.Presentation.Light;
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Business.Extensions;
using Solridex.Presentation.Activities;
using System.Reactive.Linq;

namespace Solridex.Presentation.Content.Comments
{
    public class CommentViewModel : ViewModelBase
    {
        public CommentData Comment { get; }

        public CommentViewModel(CommentData comment, bool isInReplyListContext)
        {
            Comment = comment;
            
            // Example: 0 replies makes HasReplies false, so CanShowDetailedReplies is false. 3
            // replies outside a reply list makes it true, and inside a reply list it stays false.
            Build(b => b.Properties(pb => pb
                .AttachViewActivityCommands()
                .Attach("CanDelete", ObserveCommentIsFromCurrentUser)
                .Attach("CanReport", () => ObserveCommentIsFromCurrentUser().Negate())
                .Attach(ReplyCount, ObserveReplyCount,  ib => ib.KeepSubscriptionAlive())
                .Attach("IsInReplyContext", () => isInReplyListContext)
                .AttachUserCommand("Delete", DeleteComment)
                .AttachUserCommand("Report", ReportComment)
                .AttachUserCommand("ShowDirectCommentReply", ct => ShowCommentReply(ct, isDirectReply: true))
                .AttachUserCommand("ShowDetailedCommentReplies", ct => ShowCommentReply(ct, isDirectReply: false))
                .AttachUserCommand("Share", ct => this.ShareComment(ct, comment))

                .AttachCalculated(HasReplies, ReplyCount, replyCount => replyCount > 0)
                .AttachCalculated(CanShowDetailedReplies, IsInReplyContext, HasReplies, (isReplyContext, hasReplies) => !isReplyContext && hasReplies)
                ));
        }

        /// <summary>
        /// Typed handles to properties built in the constructor, used there as inputs to the
        /// calculated properties and read by ShowCommentReply.
        /// </summary>
        private IDynamicProperty<int> ReplyCount => this.GetProperty<int>();
        private IDynamicProperty<bool> HasReplies => this.GetProperty<bool>();
        private IDynamicProperty<bool> IsInReplyContext => this.GetProperty<bool>();
        private IDynamicProperty<bool> CanShowDetailedReplies => this.GetProperty<bool>();

        private Task DeleteComment(CancellationToken ct) =>
            this.BusinessServices().Comments.DeleteComment(ct, Comment);

        private async Task ShowCommentReply(CancellationToken ct, bool isDirectReply)
        {
            // The current reply count is passed to the reply view along with the comment and the
            // direct-reply choice.
            var commentReplyCount = await ReplyCount.GetAwaiter();

            await this.Activities().ShowCommentReply(ct, Comment, isDirectReply, commentReplyCount);
        }

        private async Task ReportComment(CancellationToken ct)
        {
            // The author's profile is fetched by name first because the report flow is built from
            // both the user and the comment.
            UserData user = await this.BusinessServices().Profile.GetUser(ct, Comment.Author.AuthorName);

            ReportFlow report = await this.BusinessServices().Report.GetCommentReportFlow(ct, user, Comment);

            await this.Activities().ShowReport(ct, report);
        }

        /// <summary>
        /// Names are compared ignoring case. With no signed-in user the username is null and the
        /// result is false.
        /// </summary>
        private IObservable<bool> ObserveCommentIsFromCurrentUser() =>
           this.BusinessServices().Authentication.GetAndObserveCurrentUser().Select(currentUser=>
                                                                                Comment.Author.AuthorName.Equals(currentUser?.Username, StringComparison.OrdinalIgnoreCase));


        /// <summary>
        /// StartWith emits the stored NumReplies first, so the count has a value before the service
        /// reports. DistinctUntilChanged drops repeated service counts.
        /// </summary>
        private IObservable<int> ObserveReplyCount() =>
            this.BusinessServices().Comments.GetAndObserveReplyCount(Comment.CommentId).DistinctUntilChanged().StartWith(Comment.NumReplies);


        /// <summary>
        /// Returns 0 when the comment or its id is null. Equal instances share an id, so their
        /// hashes match.
        /// </summary>
        public override int GetHashCode() =>
            this.Comment?.CommentId?.GetHashCode() ?? 0;

        public override bool Equals(object obj) =>
            this.Equality().Equal(obj, Fields);

        private static readonly Func<CommentViewModel, object[]> Fields =
            (CommentViewModel obj) => new object[]
        {
                obj.Comment?.CommentId,
                obj.Comment?.Author,
                obj.Comment?.Body,
                obj.Comment?.CreationDate,
        };
    }
}
