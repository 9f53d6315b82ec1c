/*
 * Drives a private conversation screen: it pages in the messages exchanged with the selected
 * recipient and turns each into a conversation item that may carry a date header or resolve as a
 * story or reading-list attachment. After the first load, new messages reach the list only as
 * pushed batches, which come from a 30-second poll, a manual pull-to-refresh, or the user's own
 * posted text or attachment. One replay-one subject holds the newest message seen so far. Every
 * batch of built items updates it, and both refresh paths use its Id to ask only for later
 * messages.
 */
using ApplicationFramework.Extensions;
using ApplicationFramework.Presentation;
using velneNex.Umbrella;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Observables;
using velneNex.Umbrella.Presentation;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions.AVVM.VirtualSource.LinearPaging;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using velneNex.Umbrella.Presentation.Messaging;
using velneNex.Umbrella.Web.Query;
using velneNex.Umbrella.Web.Query.Cache;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Business.Extensions;
using Solridex.Presentation.Layout;
using Solridex.Presentation.Pages.Comments;
using Solridex.Presentation.Extensions;

namespace Solridex.Presentation.Content.News
{
    /// <summary>
    /// The paged list holds ParentedItem wrappers, so every item keeps a reference back to this
    /// view model.
    /// </summary>
    public class ConversationViewModel : UrlPagedItemListViewModelBase<MessagesData, ParentedItem<ConversationItem, ConversationViewModel>>
                                       , IPostableInputViewModel
                                       , IRefreshableNewsTabViewModel
    {
        #region Private Static Constants

        /// <summary>
        /// Two adjacent messages more than this far apart get a date header between them. An
        /// interval of exactly five minutes does not count.
        /// </summary>
        private static readonly TimeSpan MinIntervalForMessageDateHeader = TimeSpan.FromMinutes(5);
        private static readonly TimeSpan IncomingMessagesAutoRefreshInterval = TimeSpan.FromSeconds(30);

        #endregion

        #region Private Fields

        /// <summary>
        /// Starts holding null, so until a message has been built into an item, the refresh paths
        /// find no Id and fall back to a full reload.
        /// </summary>
        private readonly ISubject<MessageData> _latestIncomingMessageObservable;
        /// <summary>
        /// Carries the batches from manual refresh. It is also the signal that restarts the
        /// auto-refresh timer.
        /// </summary>
        private readonly ISubject<ParentedItem<ConversationItem, ConversationViewModel>[]> _manuallyPushedMessagesSubject;
        private readonly ISubject<ParentedItem<ConversationItem, ConversationViewModel>> _postedMessageSubject;

        #endregion

        #region Constructors

        /// <summary>
        /// The query is set to skip the cache. It reloads when the selected recipient changes, and
        /// it stays gated, starting Closed, by recipientSelectionGateObservable.
        /// isConversationOnTopObserver receives false once the conversation has been deleted.
        /// </summary>
        public ConversationViewModel(IObservable<bool> recipientSelectionGateObservable, IObserver<bool> isConversationOnTopObserver)
            : base((ib, parent) => ib
                    .NoCache()
                    .RefreshTrigger(
                        () => ObserveConversationRecipientRefresh(parent)
                    )
                    .RefreshCachePolicy(CachePolicy.CacheAndRefresh)
                    .Gate(
                        GateStatus.Closed, 
                        recipientSelectionGateObservable)
            )
        {
            // We have to save the latest message, not every incoming message, since users might get flooded
            // with messages, where if they replied too slow it could cause cycling.
            _latestIncomingMessageObservable = new ReplayOneSubject<MessageData>(Schedulers.Default, default(MessageData))
                .DisposeWith(Subscriptions);

            // Out parameters let a helper assign these readonly fields, which is only allowed from
            // inside the constructor.
            RegisterPushNewMessages(out _manuallyPushedMessagesSubject, out _postedMessageSubject);

            // IsEditing starts false. It feeds the command bar visibility, and PostMessage is
            // enabled only while ObserveCanPostContent allows posting.
            Build(b => b
                .Properties(pb => pb
                    .AttachViewActivityCommands()
                    .Attach(RecipientUsername, () => GetAndObserveSelectedConversationUsername(this).DistinctUntilChanged())
                    .Attach("IsCommandBarVisible", ObserveIsCommandBarVisible)
                    .Attach(IsEditing, () => false)
                    .AttachUserCommand("PostMessage", () => this.ObserveCanPostContent(), PostAndPushMessageFromUserInput)
                    .AttachUserCommand("DeleteConversation", ct => DeleteConversation(ct, isConversationOnTopObserver))
                    .AttachUserCommand("ChooseStoryAttachment", ct => PickPostAndPushAttachment<StoryData>(ct,
                        story => story?.Id, ConversationItemType.StoryAttachment))
                    .AttachUserCommand("ChooseReadingListAttachment", ct => PickPostAndPushAttachment<ReadingListData>(ct,
                        readingList => readingList?.Id, ConversationItemType.ReadingListAttachment))
                )
            );
        }

        #endregion

        #region RefreshableNewsTabViewModel Implementation

        protected override string PagingAvvmName => "Messages";

        public IDynamicProperty<string> ContentToPost => this.GetProperty<string>();

        private IDynamicProperty<bool> IsEditing => this.GetProperty<bool>();

        private IDynamicProperty<string> RecipientUsername => this.GetProperty<string>();

        /// <summary>
        /// Passing true makes fetch errors reach the caller instead of being logged and swallowed
        /// as they are during polling.
        /// </summary>
        public async Task ExecuteManualRefresh(CancellationToken ct)
        {
            // We need to know what were the most recent messages the last time the user checked
            // the  conversation, so we do  not show items that the user already  saw because it
            // looks repetitive,  and silly. They  were refreshed  by the user  performing a pull
            // to refresh action and should not need to be shown again.
            ParentedItem<ConversationItem, ConversationViewModel>[] manuallyRefreshedMessages = await GetNewIncomingMessages(ct, true);
            // Besides queuing the batch for insertion, this emission ends the current auto-refresh
            // cycle. Through Repeat, the next poll then comes a full interval after this manual
            // refresh.
            this._manuallyPushedMessagesSubject.OnNext(manuallyRefreshedMessages);
        }

        #endregion

        #region Private Methods

        private static IObservable<string> GetAndObserveSelectedConversationUsername(ViewModelBase vm)
        {
            return vm.Services().Settings.GetAndObserveSelectedConversationUsername();
        }

        /// <summary>
        /// Skip(1) drops the value present at subscription, so only a later change of recipient
        /// triggers a reload. Changes in letter case alone are ignored.
        /// </summary>
        private static IObservable<Unit> ObserveConversationRecipientRefresh(ViewModelBase vm)
        {
            return GetAndObserveSelectedConversationUsername(vm)
                .DistinctUntilChanged(StringComparer.OrdinalIgnoreCase)
                .Skip(1)
                .SelectUnit();
        }

        /// <summary>
        /// The bar shows before any state arrives. After that it shows only when the page state has
        /// the Small flag and editing is off.
        /// </summary>
        private IObservable<bool> ObserveIsCommandBarVisible()
        {
            return Observable.CombineLatest(
                this.Services().PageState.ObserveState(),
                IsEditing.Value,
                (pageState, isEditing) => pageState.HasFlag(PageState.Small) && !isEditing
            )
            .StartWith(true);
        }

        /// <summary>
        /// Nothing happens unless the user confirms with Ok. On success the conversation is
        /// reported as no longer on top.
        /// </summary>
        private async Task DeleteConversation(CancellationToken ct, IObserver<bool> isConversationOnTop)
        {
            MessagingButtonResult confirmationButton = await this.ShowConfirmationMessage(
                ct,
                "DeleteConversation_Caption",
                "DeleteConversation_Text",
                "DeleteConversation_OkText",
                "General_Cancel");

            if (confirmationButton == MessagingButtonResult.Ok)
            {
                IMessagesService messagesService = this.BusinessServices().Messages;

                string recipientUsername = await RecipientUsername;
                await messagesService.DeletePrivateConversation(
                    ct,
                    recipientUsername,
                    true);

                isConversationOnTop.OnNext(false);
            }
        }

        /// <summary>
        /// Merges three item sources into one push handler: manual-refresh batches, single posted
        /// messages wrapped as one-element arrays, and auto-refresh batches. Null and empty arrays
        /// are filtered out before insertion.
        /// </summary>
        private void RegisterPushNewMessages(out ISubject<ParentedItem<ConversationItem, ConversationViewModel>[]> manuallyPushedMessagesSubject, out ISubject<ParentedItem<ConversationItem, ConversationViewModel>> postedMessageSubject)
        {
            manuallyPushedMessagesSubject = new Subject<ParentedItem<ConversationItem, ConversationViewModel>[]>()
                .DisposeWith(Subscriptions);

            postedMessageSubject = new Subject<ParentedItem<ConversationItem, ConversationViewModel>>()
                .DisposeWith(Subscriptions);

            RegisterPushHandler<ParentedItem<ConversationItem, ConversationViewModel>[]>(Observable.Merge(
                    manuallyPushedMessagesSubject,
                    postedMessageSubject.Select(message => new[] { message }),
                    ObserveIncomingMessagesFromAutoRefresh(manuallyPushedMessagesSubject)
                )
                .Where(items => items?.Length > 0),
                InsertPushedMessagesIntoList);
        }

        /// <summary>
        /// Messages are inserted one at a time through InsertIfNotAlreadyPresent, so an item that
        /// reaches the list through two sources is not duplicated.
        /// </summary>
        private void InsertPushedMessagesIntoList(ParentedItem<ConversationItem, ConversationViewModel>[] messages, IPagedCollection<ParentedItem<ConversationItem, ConversationViewModel>> collection)
        {
            messages.ForEach((index, messageToInsert) => 
                collection.InsertIfNotAlreadyPresent(messageToInsert));
        }

        /// <summary>
        /// Polls every 30 seconds, one fetch of new messages per tick. TakeUntil ends the cycle
        /// whenever a manual refresh emits, and Repeat resubscribes, which starts a fresh interval.
        /// </summary>
        private IObservable<ParentedItem<ConversationItem, ConversationViewModel>[]> ObserveIncomingMessagesFromAutoRefresh(IObservable<ParentedItem<ConversationItem, ConversationViewModel>[]> manuallyRefreshedMessagesObservable)
        {
            return Observable
                .Interval(IncomingMessagesAutoRefreshInterval, Schedulers.Default)
                .SelectManyDisposePrevious((_, ct) => GetNewIncomingMessages(ct, isManualRefresh: false))
                .TakeUntil(manuallyRefreshedMessagesObservable)
                .Repeat();
        }

        /// <summary>
        /// Flow: pick an item, take its Id, build a URL from it, post that URL as the message body,
        /// build the matching attachment item, save the recipient as the selected conversation, and
        /// push the item. It stops quietly on a null pick, an empty Id or an unsupported type.
        /// </summary>
        private async Task PickPostAndPushAttachment<TAttachment>(CancellationToken ct, Func<TAttachment, string> getIdFromAttachment, ConversationItemType attachmentType)
            where TAttachment : ResponseBase
        {
            TAttachment selectedAttachment = await this.Services().Picker.Pick<TAttachment>(ct, parameters: null);

            if (selectedAttachment != null)
            {
                // NOTE: We pick an attachment, get the ID of the attachment, and then format the URL to use for the attachment to be posted.
                string id = getIdFromAttachment(selectedAttachment);
                if (id.IsNullOrEmpty())
                {
                    return;
                }

                string attachmentUrl = FormatAttachmentUrl(id, attachmentType);
                if (attachmentUrl.HasValue())
                {
                    MessageData postedAttachment = await ExecuteMessagePost(ct, attachmentUrl);

                    // The header decision compares the posted message with the newest message seen
                    // so far.
                    bool showDateTime = await CanShowMessageDateTime(ct, postedAttachment);
                    ConversationItem attachmentConversationItem = CreateAttachmentConversationItem(postedAttachment, selectedAttachment, attachmentType, showDateTime);

                    if (attachmentConversationItem != null)
                    {
                        // The selected username is saved before the item is pushed, which is the
                        // reverse of the order used for text posts.
                        await SetSelectedConversationUsername(ct);

                        _postedMessageSubject.OnNext(this.CreateParented(
                            attachmentConversationItem));
                    }
                }
            }
        }

        /// <summary>
        /// Takes the absolute time gap between the stored newest message and the posted one.
        /// Example: 10:00 and 10:07 give 7 minutes, which is over 5, so the result is true. A null
        /// stored message or date makes the lifted comparison false.
        /// </summary>
        private async Task<bool> CanShowMessageDateTime(CancellationToken ct, MessageData postedMessage)
        {
            MessageData mostRecentMessage = await _latestIncomingMessageObservable.FirstAsync(ct);
            return mostRecentMessage?.CreateDate
                ?.Subtract(postedMessage.CreateDate.Value)
                .Duration()
                .CompareTo(MinIntervalForMessageDateHeader) > 0;
        }

        /// <summary>
        /// The two templates produce paths such as /story/{id} and /list/{id}.
        /// TryGetAsConversationAttachmentItem recognises those paths later, when the message comes
        /// back as a plain body.
        /// </summary>
        private string FormatAttachmentUrl(string attachmentId, ConversationItemType attachmentType)
        {
            string attachmentUrl = null;
            switch(attachmentType) // Add more cases here if supporting format for other attachment types.
            {
                case ConversationItemType.StoryAttachment:
                attachmentUrl = "https://www.solridex.com/story/{0}";
                break;
                case ConversationItemType.ReadingListAttachment:
                attachmentUrl = "https://www.solridex.com/list/{0}";
                break;
                // An unsupported type is logged and yields null, and the caller then skips the
                // post.
                default:
                this.Log().ErrorIfEnabled(() => "Unhandled attachment type received when formatting attachment URL");
                return null;
            }
            return attachmentUrl.InvariantCultureFormat(attachmentId);
        }

        /// <summary>
        /// The owner flag is passed as true because the current user has just posted this
        /// attachment. The as casts rely on the attachment's runtime type matching attachmentType.
        /// </summary>
        private ConversationItem CreateAttachmentConversationItem<TAttachment>(MessageData message, TAttachment attachment, ConversationItemType attachmentType, bool showDateTime) 
            where TAttachment: ResponseBase
        {
            switch (attachmentType)
            {
                case ConversationItemType.StoryAttachment:
                return new StoryAttachmentConversationItem(attachment as StoryData, message, true, showDateTime);
                case ConversationItemType.ReadingListAttachment:
                return new ReadingListAttachmentConversationItem(attachment as ReadingListData, message, true, showDateTime);
                default:
                return null;
            }
        }

        /// <summary>
        /// An empty or whitespace recipient yields an empty batch, with no request made.
        /// </summary>
        private async Task<ParentedItem<ConversationItem, ConversationViewModel>[]> GetNewIncomingMessages(CancellationToken ct, bool isManualRefresh = false)
        {
            string recipient = await RecipientUsername;
            if (recipient.IsNullOrWhiteSpace())
            {
                return new ParentedItem<ConversationItem, ConversationViewModel>[0];
            }

            var latestIncomingMessage = await _latestIncomingMessageObservable.FirstAsync(ct);
            if (latestIncomingMessage?.Id == null)
            {
                // No message has ever been captured, which means there was never a message during this session,
                // so just do a full refresh. There is a possibility we missed some messages since everything is connected by
                // Ids, but doing this should suffice.
                ManualAvvmRefresh();
                // A full reload replaces the incremental fetch, so the caller gets nothing to
                // push.
                return new ParentedItem<ConversationItem, ConversationViewModel>[0];
            }
            else
            {
                // Asks for messages after the stored newest Id, which keeps each poll limited to
                // what is new.
                Func<CancellationToken, Task<MessagesData[]>> executeGetMessagePages = ct2 => this.BusinessServices().Messages.GetPrivateConversationMessagesSince(
                        ct2,
                        recipient,
                        latestIncomingMessage.Id);

                return await GetIncomingMessagesFromRecipient(ct, executeGetMessagePages, isManualRefresh);
            }
        }

        /// <summary>
        /// The pages are flattened and sorted by CreateDate, oldest first. A missing date sorts
        /// first because it is treated as DateTimeOffset.MinValue.
        /// </summary>
        private async Task<ParentedItem<ConversationItem, ConversationViewModel>[]> GetIncomingMessagesFromRecipient(
            CancellationToken ct, 
            Func<CancellationToken, Task<MessagesData[]>> executeGetMessagePages,
            bool isManualRefresh)
        {
            MessageData[] incomingMessagesFlattened;
            try
            {
                MessagesData[] incomingMessages = await executeGetMessagePages(ct);

                incomingMessagesFlattened = incomingMessages
                    .SelectMany(messagesResponse => messagesResponse.Messages)
                    .OrderBy(message => message.CreateDate ?? DateTimeOffset.MinValue)
                    .ToArray();
            }
            catch (Exception ex)
            {
                // Manual refresh rethrows so the user action sees the failure. Polling logs the
                // error and returns an empty batch instead, because an exception would end the
                // merged push stream.
                if (isManualRefresh)
                {
                    throw;
                }

                this.Log().ErrorIfEnabled(() => "Error during conversation auto-refresh", ex);
                return new ParentedItem<ConversationItem, ConversationViewModel>[0];
            }

            // Pushed batches never get date headers, not even for the last item.
            return await this.GetConversationItemsFromMessages(ct, incomingMessagesFlattened, forceNoDateHeader: true);
        }

        /// <summary>
        /// Surrounding whitespace is trimmed before sending. Attachment URLs pass through here too.
        /// </summary>
        private async Task<MessageData> ExecuteMessagePost(CancellationToken ct, string messageContent)
        {
            IMessagesService messagesService = this.BusinessServices().Messages;

            string recipientUsername = await RecipientUsername;

            MessageData postedMessage = await messagesService.PostPrivateConversationMessage(
                ct,
                recipientUsername,
                messageContent.Trim());
                
            return postedMessage;
        }

        private async Task SetSelectedConversationUsername(CancellationToken ct)
        {
            string username = await RecipientUsername;
            await this.Services().Settings.SetSelectedConversationUsername(ct, username);
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Catching all exceptions and showing message boxes to the user not quite the same as handling or swallowing exceptions silently for diagnostic purposes. The exception does not go undetected, so long as the this.ShowBusyDialog() method in charge of handling the unsuccessful result returns it as an AsyncCommandServiceResult.System error.")]
        private async Task PostAndPushMessageFromUserInput(CancellationToken ct)
        {
            // A null or unsuccessful result leaves the list unchanged.
            MessageData postedMessage = await this.PostAndClearContent(ct, ExecuteMessagePost);

            if (postedMessage != null && postedMessage.IsSuccess)
            {
                UserData currentUser = await this.BusinessServices().Authentication.GetCurrentUser(ct);

                bool showDateTime = await CanShowMessageDateTime(ct, postedMessage);
                ConversationItem postedConversationItem = await GetConversationItem(ct, postedMessage, currentUser, showDateTime);
                _postedMessageSubject.OnNext(this.CreateParented(postedConversationItem));

                await SetSelectedConversationUsername(ct);
            }
        }

        /// <summary>
        /// A null page means there is no recipient yet. The post box is cleared before the new
        /// conversation loads.
        /// </summary>
        protected override async Task<MessagesData> GetInitialPage(CancellationToken ct)
        {
            var recipientUsername = await RecipientUsername;
            
            if (recipientUsername.IsNullOrEmpty())
            {
                return null;
            }
            
            this.ClearPostContent();
            return await this.BusinessServices().Messages.GetPrivateConversationMessages(ct, recipientUsername);
        }

        protected override Task<MessagesData> GetNextPage(CancellationToken ct, string url)
        {
            return this.BusinessServices().Messages.GetPrivateConversationMessagesFromUrl(ct, url);
        }

        /// <summary>
        /// A null page becomes an empty array.
        /// </summary>
        protected override async Task<ParentedItem<ConversationItem, ConversationViewModel>[]> GetItemsFromPage(CancellationToken ct, MessagesData pagedContent, bool isInitialPage)
        {
          MessageData[] messages = pagedContent?.Messages ?? new MessageData[0];
            return await GetConversationItemsFromMessages(ct, messages);
        }

        /// <summary>
        /// Builds items for all messages that have a CreateDate. Each one may await an attachment
        /// lookup, and ToArrayAsync collects the results. The newest message marker is then
        /// updated, so every load, page or pushed batch moves the polling starting point forward.
        /// </summary>
        private async Task<ParentedItem<ConversationItem, ConversationViewModel>[]> GetConversationItemsFromMessages(CancellationToken ct, MessageData[] messages, bool forceNoDateHeader = false)
        {
            var currentUser = await this.BusinessServices().Authentication.GetCurrentUser(ct);

            ConversationItem[] conversationItems = await messages
                .Where(message => message.CreateDate.HasValue)
                .Select((current, index) => new { Message = current, ShowDateHeader = ShouldDisplayDateHeader(current, GetNextItem(messages, index), index == messages.Length - 1, forceNoDateHeader) })
                .Select(messageInfo => (Func<CancellationToken, Task<ConversationItem>>)(ct2 => GetConversationItem(ct2, messageInfo.Message, currentUser, messageInfo.ShowDateHeader)))
                .ToArrayAsync(3, ct);

            var items = conversationItems
                .Select(message => this.CreateParented(message))
                .ToArray();

            await this.UpdateLatestIncomingMessage(ct, conversationItems);

            return items;
        }

        /// <summary>
        /// Returns null past the end of the array, which ShouldDisplayDateHeader treats as "no
        /// following message".
        /// </summary>
        private MessageData GetNextItem(MessageData[] messages, int index)
        {
            if (index + 1 >= messages.Count())
            {
                return null;
            }

            return messages[index + 1];
        }

        /// <summary>
        /// Scans every new item, whoever sent it, and keeps the one with the strictly latest
        /// CreateDate; a tie keeps the earlier pick. The subject is only updated when the winner's
        /// Id differs from the stored one, which avoids re-emitting the same marker.
        /// </summary>
        private async Task UpdateLatestIncomingMessage(CancellationToken ct, ConversationItem[] newConversationItems)
        {
            var currentLatestIncomingMessage = await _latestIncomingMessageObservable.FirstAsync(ct);

            var latestIncomingMessage = currentLatestIncomingMessage;
            foreach (var item in newConversationItems)
            {
                var message = item.MessageContent;
                if (message?.CreateDate == null)
                {
                    continue;
                }
                if (latestIncomingMessage != null && latestIncomingMessage.CreateDate.HasValue &&
                    message.CreateDate.Value.CompareTo(latestIncomingMessage.CreateDate.Value) <= 0)
                {
                    continue;
                }
                latestIncomingMessage = message;
            }

            if (latestIncomingMessage != null)
            {
                var latestIncomingMessageId = latestIncomingMessage.Id;
                if (!latestIncomingMessageId.Equals(currentLatestIncomingMessage?.Id))
                {
                    _latestIncomingMessageObservable.OnNext(latestIncomingMessage);
                }
            }
        }

        /// <summary>
        /// Example: a message at 10:00 followed by one at 10:07 gets a header, since 7 minutes is
        /// over 5. With 10:03 instead, it gets none. A non-last message whose next neighbour has no
        /// date gets no header.
        /// </summary>
        private bool ShouldDisplayDateHeader(MessageData currentMessage, MessageData nextMessage, bool isLastItem, bool forceNoDateHeader)
        {
            if (forceNoDateHeader || (currentMessage?.CreateDate == null && nextMessage?.CreateDate == null))
            {
                return false;
            }

            var timeInterval = nextMessage?.CreateDate
                ?.Subtract(currentMessage.CreateDate.Value)
                .Duration();

            if (!isLastItem)
            {
                if (!timeInterval.HasValue)
                {
                    return false;
                }

                return timeInterval.Value
                    .CompareTo(MinIntervalForMessageDateHeader) > 0;
            }

            // Always show the datetime header for the last message.
            return true;
        }

        /// <summary>
        /// Ownership is a case-insensitive match between the sender's name and the current
        /// username. Attachment detection is tried first, and a plain item is the fallback.
        /// </summary>
        private async Task<ConversationItem> GetConversationItem(CancellationToken ct, MessageData message, UserData currentUser, bool hasDateHeader)
        {
          var currentUserIsOwnerOfMessage = message.From.Name.Equals(currentUser.Username, StringComparison.OrdinalIgnoreCase);

            var conversationAttachmentItem =
                await TryGetAsConversationAttachmentItem(ct, message, currentUserIsOwnerOfMessage, hasDateHeader);
            if (conversationAttachmentItem != null)
            {
                return conversationAttachmentItem;
            }

            var conversationItem = new ConversationItem(message, currentUserIsOwnerOfMessage, hasDateHeader);

            return conversationItem;
        }

        #endregion

        #region Conversation-specific URL classes

        private async Task<ConversationItem> TryGetAsConversationAttachmentItem(CancellationToken ct, MessageData message, bool isCurrentUser, bool hasDateHeader)
        {
            // The formatted pattern matches a path of list or story, a slash and digits, then
            // either the end or a query. Example: /story/42 gives type story and Id 42, while
            // /story/42/x or /story/abc fail.
            const string isAttachmentUrlPattern = @"^\/(?<{0}>{1})\/(?<{2}>[0-9]+)(?:\?|$)";
            const string attachmentQueryTypeName = "AttachmentQueryType";
            const string attachmentQueryTargetName = "AttachmentQueryTarget";

            Uri attachmentUri;

            // Only absolute URLs whose host has a "solridex" label, in any case, count as
            // attachments. Any other body is shown as a plain message.
            if (!Uri.TryCreate(message.Body, UriKind.Absolute, out attachmentUri) || !attachmentUri.Host.Split('.').Contains("solridex", StringComparer.OrdinalIgnoreCase))
            {
                return null;
            }

            string patternToMatch = string.Format(System.Globalization.CultureInfo.InvariantCulture, isAttachmentUrlPattern, attachmentQueryTypeName, "list|story", attachmentQueryTargetName);
            Match matches = Regex.Match(attachmentUri.PathAndQuery, patternToMatch);

            if (matches.Success)
            {
                string attachmentType = matches.Groups[attachmentQueryTypeName].Value;
                string attachmentId = matches.Groups[attachmentQueryTargetName].Value;

                // Fetch failures are logged and fall through to null, so the message still shows
                // as plain text.
                try
                {
                    // Only list and story can reach this switch, because the pattern allows
                    // nothing else.
                    switch (attachmentType)
                    {
                        case "list":
                        var readingList = await this.BusinessServices().ReadingList.GetById(ct, attachmentId);
                        return new ReadingListAttachmentConversationItem(readingList, message, isCurrentUser, hasDateHeader);

                        case "story":
                        var story = await this.BusinessServices().Story.GetStory(ct, attachmentId, false, true);
                        return new StoryAttachmentConversationItem(story, message, isCurrentUser, hasDateHeader);
                    }
                }
                catch(Exception ex)
                {
                    this.Log().ErrorIfEnabled(() => "Error trying to fetch conversation attachment information for URL {0}".InvariantCultureFormat(message.Body), ex);
                }
            }

            return null;
        }

        #endregion
    }
}
