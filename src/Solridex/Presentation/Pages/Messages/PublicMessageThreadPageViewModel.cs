/*
 * A view model for one public message thread, shown as a paged list of replies. The first page
 * also supplies the parent message, and later pages add replies fetched by URL. Replies the user
 * posts are pushed to the top of the list through a subject. Deletions reported by the messages
 * service remove matching items. If the parent message itself is deleted, the page's activity
 * context is completed and the deletion stream ends.
 */
using System;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Contracts;
using Solridex.Business.Extensions;
using Solridex.Presentation.Content.Messages;
using Solridex.Presentation.Extensions;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions.AVVM.VirtualSource.LinearPaging;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using Windows.UI.ViewManagement;
using Solridex.Presentation.Pages.Comments;

namespace Solridex.Presentation.Pages.Messages
{
    /// <summary>
    /// Each loaded page is a PublicMessageThreadData, and each list item is a
    /// ThreadMessageViewModel.
    /// </summary>
    public class PublicMessageThreadPageViewModel
        : UrlPagedItemListViewModelBase<PublicMessageThreadData, ThreadMessageViewModel>, IPostableInputViewModel
    {
        /// <summary>
        /// Assigned once, in the constructor, through InitializePostAndDeletePushSubjects, and
        /// disposed with Subscriptions.
        /// </summary>
        private readonly ISubject<ThreadMessageViewModel> _messagePostPushSubject;

        public PublicMessageThreadPageViewModel()
            : base((ib, parent) => ib.NoCache())
        {
            // The out parameter lets a helper method assign this readonly field.
            InitializePostAndDeletePushSubjects(out _messagePostPushSubject);
            // ParentMessage stays null until the first page arrives, and ContentToPost starts
            // empty. The PostReply command is enabled by ObserveCanPostContent and hands the
            // content to PostAndPushReply.
            Build(b => b.Properties(pb => pb
                .Attach(ParentMessage, () => (ThreadMessageViewModel)null)
                .Attach(ContentToPost, () => "")
                .AttachUserCommand(
                    "PostReply",
                    () => this.ObserveCanPostContent(),
                    ct => this.PostAndClearContent(ct, PostAndPushReply))));
        }

        protected override string PagingAvvmName => "Items";

        public IDynamicProperty<string> ContentToPost => this.GetProperty<string>();

        private IDynamicProperty<ThreadMessageViewModel> ParentMessage => this.GetProperty<ThreadMessageViewModel>();

        private string ParentMessageId => this.GetRequiredParameter("ParentMessageId");

        private string ThreadOwnerUsername => this.GetRequiredParameter("ThreadOwnerUsername");

        /// <summary>
        /// Each item view model receives this observable, so it can tell whether the thread owner
        /// is the signed-in user.
        /// </summary>
        private IObservable<bool> ObserveIsMessageThreadOnCurrentUserProfile()
            => this.BusinessServices().Authentication.GetAndObserveIsCurrentUser(ThreadOwnerUsername);

        /// <summary>
        /// Handlers must be registered before Build runs so that pushes made during loading are not
        /// lost.
        /// </summary>
        private void InitializePostAndDeletePushSubjects(out ISubject<ThreadMessageViewModel> messagePostPushSubject)
        {
            messagePostPushSubject = new Subject<ThreadMessageViewModel>().DisposeWith(Subscriptions);

            // Inserting at index 0 puts the newest reply first, ahead of items that came from
            // paging.
            RegisterPushHandler(
                messagePostPushSubject,
                (postedMessage, collection) => collection.Insert(0, postedMessage));

            // Ids are compared as invariant strings, ignoring case. For example, a message whose
            // id renders as "42" is removed when "42" is pushed.
            RegisterPushHandler(
                () => ObserveThreadReplyDeleted(),
                (idOfDeletedMessage, collection) => collection.RemoveAll(
                    vm => vm.Message.Id.ToStringInvariant().Equals(idOfDeletedMessage, StringComparison.OrdinalIgnoreCase)));
        }

        private IObservable<string> ObserveThreadReplyDeleted()
        {
            // Each reported deletion id goes through ProcessMessageDeletion. TakeWhile then lets
            // ids through only until the first null.
            return this.BusinessServices().Messages.ObservePublicMessageDeleted()
                       .SelectManyDisposePrevious((idOfDeletedMessage, ct) => ProcessMessageDeletion(ct, idOfDeletedMessage))
                       .TakeWhile(idOfDeletedMessage => idOfDeletedMessage != null);
        }

        private async Task<string> ProcessMessageDeletion(CancellationToken ct, string idOfDeletedMessage)
        {
            if (ParentMessageId.Equals(idOfDeletedMessage, StringComparison.OrdinalIgnoreCase))
            {
                // The parent is gone, so the whole page's activity is completed before the null
                // result ends the deletion stream.
                await this.GetActivity().Context.Complete(ct);
                return null;
            }

            // Any id other than the parent's, including null, comes out non-null here, so only the
            // parent's own deletion reaches the TakeWhile below and ends the stream.
            return idOfDeletedMessage ?? string.Empty;
        }

        private async Task<MessageData> PostAndPushReply(CancellationToken ct, string content)
        {
            var postedMessage = await this.BusinessServices().Messages.PostReplyToPublicMessageThread(ct, content, ThreadOwnerUsername, ParentMessageId);
            // The reply is pushed only after the post call returns, so a failed post never adds an
            // item to the list.
            _messagePostPushSubject.OnNext(CreateThreadMessageViewModel(postedMessage));
            return postedMessage;
        }

        protected override Task<PublicMessageThreadData> GetInitialPage(CancellationToken ct)
            => this.BusinessServices().Messages.GetPublicMessageThread(ct, ParentMessageId);
        
        protected override Task<PublicMessageThreadData> GetNextPage(CancellationToken ct, string url)
            => this.BusinessServices().Messages.GetPublicMessageThreadFromUrl(ct, url);

        /// <summary>
        /// The base class calls this for the initial page and for every next page. The
        /// isInitialPage flag tells the two cases apart.
        /// </summary>
        protected override async Task<ThreadMessageViewModel[]> GetItemsFromPage(CancellationToken ct, PublicMessageThreadData pagedContent, bool isInitialPage)
        {
            // Only the first page holds the parent message; later pages add replies alone.
            if (isInitialPage)
            {
                var parentMessage = pagedContent.Message;
                // This publishes the parent message to the ParentMessage property, which was null
                // until now.
                ParentMessage.Value.OnNext(CreateThreadMessageViewModel(parentMessage));
            }

            // A page with no replies gives an empty array through Safe().
            var messages = pagedContent?.Replies.Safe().Select(CreateThreadMessageViewModel).ToArray();
            return messages;
        }

        private ThreadMessageViewModel CreateThreadMessageViewModel(MessageData message)
        {
            // Initial loading, paging and posted replies all create their items here. Each item
            // gets the message, the current-user observable and the owner's username.
            return this.CreateItemViewModelTracked(() => new ThreadMessageViewModel(
                message,
                this.ObserveIsMessageThreadOnCurrentUserProfile(),
                this.ThreadOwnerUsername));
        }
    }
}
