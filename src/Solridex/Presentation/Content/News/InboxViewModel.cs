/*
 * Keeps the inbox list of conversations and the stored selected-conversation username in step with
 * each other. The paging base loads pages; on the first page, SetInitialPageStates settles the
 * selection and signals the gate subject. Two push pipelines then change the loaded list. One
 * merges service message events, a one-minute auto refresh and manual refreshes, and inserts new
 * or changed conversations. The other merges manual and service deletions, picks a new selection,
 * and removes the deleted conversations. User commands for showing, deleting and picking
 * conversations all go through the settings service's stored username.
 */
using ApplicationFramework.Presentation;
using velneNex.Umbrella.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using System.Threading.Tasks;
using velneNex.Umbrella.Presentation.Light.Extensions.AVVM.VirtualSource.LinearPaging;
using System.Threading;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Logging;
using Solridex.Business.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using velneNex.Umbrella.Presentation.Messaging;
using velneNex.Umbrella.Web.Query.Cache;

namespace Solridex.Presentation.Content.News
{
    /// <summary>
    /// Each list row is a ParentedItem wrapping one InboxMessageData thread. Rows are matched by
    /// their user's name, ignoring case, except in PickUser.
    /// </summary>
    public class InboxViewModel
        : UrlPagedItemListViewModelBase<InboxMessagesData, ParentedItem<InboxMessageData, InboxViewModel>>
        , IRefreshableNewsTabViewModel
    {
        //////////////////////////////////////////////////
        //  Configuration
        //////////////////////////////////////////////////

        private static readonly TimeSpan IncomingInboxMessagesAutoRefreshInterval = TimeSpan.FromMinutes(1);

        /// <summary>
        /// Number of newest conversations fetched on each incoming check, whether it comes from a
        /// service event, the auto refresh or a manual refresh.
        /// </summary>
        private const int IncomingInboxMessagesPageSize = 20;

        /// <summary>
        /// Upper bound on how many loaded conversations GetDeletedInboxMessages checks against the
        /// server's ID list.
        /// </summary>
        private const int DefaultMaximumInboxMessagesById = 50;


        //////////////////////////////////////////////////
        //  Dynamic Properties
        //////////////////////////////////////////////////

        private IDynamicProperty<ParentedItem<InboxMessageData, InboxViewModel>> SelectedItem
            => this.GetProperty<ParentedItem<InboxMessageData, InboxViewModel>>();


        //////////////////////////////////////////////////
        //  Private Fields
        //////////////////////////////////////////////////

        readonly ISubject<bool> _isInitialConversationSelectedSubject;
        /// <summary>
        /// Set through the out parameter at construction. It feeds the add-push pipeline, and each
        /// value it emits also ends the current auto-refresh interval.
        /// </summary>
        readonly ISubject<ParentedItem<InboxMessageData, InboxViewModel>[]> _manualIncomingInboxMessagesPushSubject;
        /// <summary>
        /// Usernames pushed here join the service's conversation-deleted events in the delete
        /// pipeline.
        /// </summary>
        readonly ISubject<string[]> _deleteInboxMessagePushSubject;
        /// <summary>
        /// When true, an empty initial page does not clear a stored username while the gate has not
        /// yet reported a selection.
        /// </summary>
        readonly bool _isTargetingSpecificConversation;



        //////////////////////////////////////////////////
        //  Constructor
        //////////////////////////////////////////////////

        /// <summary>
        /// The gate subject is told (true) once the initial conversation selection is settled; the
        /// observer raises the open conversation above the list. Picking, showing or deleting a
        /// conversation goes through the stored selected username.
        /// </summary>
        public InboxViewModel(ISubject<bool> recipientSelectionGateSubject, IObserver<bool> isConversationOnTopObserver, bool isTargetingSpecificConversation)
        {
            _isInitialConversationSelectedSubject = recipientSelectionGateSubject;
            _isTargetingSpecificConversation = isTargetingSpecificConversation;

            // Passing the readonly fields as out parameters assigns them before
            // RegisterPushHandler runs. That matters because the auto-refresh pipeline reads
            // _manualIncomingInboxMessagesPushSubject.
            RegisterInboxMessageAddPush(out _manualIncomingInboxMessagesPushSubject);
            RegisterInboxMessageDeletePush(out _deleteInboxMessagePushSubject, isConversationOnTopObserver);

            // SelectedItem has Observable.Never as its source, so it changes only through OnNext
            // calls in this class or through the view. Each change is stored via
            // SetSelectedUsername.
            Build(b => b
                .Properties(pb => pb
                    .AttachViewActivityCommands()
                    .Attach(SelectedItem, () => Observable.Never<ParentedItem<InboxMessageData, InboxViewModel>>(), (item, ct) => SetSelectedUsername(ct, item))
                    .AttachUserCommand<ParentedItem<InboxMessageData, InboxViewModel>>("ShowConversation", (item, ct) => ShowConversation(ct, item, isConversationOnTopObserver))
                    .AttachUserCommand<ParentedItem<InboxMessageData, InboxViewModel>>("DeleteConversation", (item, ct) => ConfirmAndDeleteConversation(ct, item, isConversationOnTopObserver))
                    .AttachUserCommand("PickUser", ct => PickUser(ct, isConversationOnTopObserver)))
                .Loaded(RegisterOnInboxChanges));
        }

        //////////////////////////////////////////////////
        //  PagedItemListViewModelBase abstract properties and methods implementation
        //////////////////////////////////////////////////

        protected override string PagingAvvmName => "Messages";


        /// <summary>
        /// On failure, the gate is still released before the exception is rethrown.
        /// </summary>
        protected override async Task<InboxMessagesData> GetInitialPage(CancellationToken ct)
        {
            try
            {
                return await this.BusinessServices().Messages.GetInboxMessages(ct, null, false);
            }
            catch
            {
                //we don't want the targeted message view to wait forever if something happens
                _isInitialConversationSelectedSubject.OnNext(true);
                throw;
            }           
        }

        /// <summary>
        /// Later pages are fetched from the URL carried by the previous page.
        /// </summary>
        protected override Task<InboxMessagesData> GetNextPage(CancellationToken ct, string url)
        {
            return this.BusinessServices().Messages.GetInboxMessagesFromUrl(ct, url);
        }

        /// <summary>
        /// Also called by the incoming and deleted checks with isInitialPage true whenever no items
        /// are loaded. In that case the selection logic in SetInitialPageStates runs again.
        /// </summary>
        protected override async Task<ParentedItem<InboxMessageData, InboxViewModel>[]> GetItemsFromPage(
            CancellationToken ct, InboxMessagesData pagedContent, bool isInitialPage)
        {
            // A null page or a null Threads list goes through Safe(); each thread is wrapped by
            // CreateParented.
            ParentedItem<InboxMessageData, InboxViewModel>[] contentAsParentedItems =
                (pagedContent?.Threads).Safe().Select(this.CreateParented).ToArray();

            if (isInitialPage)
            {
                await this.SetInitialPageStates(ct, contentAsParentedItems);
            }

            return contentAsParentedItems;
        }

        private async Task SetInitialPageStates(CancellationToken ct, ParentedItem<InboxMessageData, InboxViewModel>[] content)
        {
            // Takes only the first value of the stored username stream.
            string selectedUsername = await this.Services().Settings.GetAndObserveSelectedConversationUsername().FirstAsync(ct);

            // The gate's first value, after Negate, is only used below, to decide whether an empty
            // page may clear the stored username.
            bool isInitialConversationNotSelected = await _isInitialConversationSelectedSubject.Negate().FirstAsync(ct);

            // With no stored username and at least one row, the first row's user is selected. With
            // a stored username and no rows, an empty username is stored, unless the gate reported
            // no selection and the view targets a specific conversation. Example: stored name
            // present, empty page, targeting, gate not yet set: the name is kept.
            if (!selectedUsername.HasValue() && content.Any())
            {
                selectedUsername = content.FirstOrDefault()?.Item.User.Name;

                await this.Services().Settings.SetSelectedConversationUsername(ct, selectedUsername);
            }
            else if (selectedUsername.HasValue()
                && content.Empty()
                && !(isInitialConversationNotSelected && _isTargetingSpecificConversation))
            {
                await this.Services().Settings.SetSelectedConversationUsername(ct, string.Empty);
            }

            // The gate is signalled on every path that completes, so views waiting on it can
            // proceed.
            _isInitialConversationSelectedSubject.OnNext(true);
        }


        //////////////////////////////////////////////////
        //  IRefreshableNewsTabViewModel implementation
        //////////////////////////////////////////////////

        public async Task ExecuteManualRefresh(CancellationToken ct)
        {
            // A manual refresh first pushes new or changed conversations, which also restarts the
            // auto-refresh interval. It then pushes the usernames of conversations found to be
            // deleted.
            _manualIncomingInboxMessagesPushSubject.OnNext(await this.GetIncomingInboxMessages(ct));

            _deleteInboxMessagePushSubject.OnNext(
                (await this.GetDeletedInboxMessages(ct))
                    .Select(m => m.Item.User.Name)
                    .ToArray());
        }


        //////////////////////////////////////////////////
        //  Inbox messages Push
        //////////////////////////////////////////////////
        private async Task RegisterOnInboxChanges(CancellationToken ct, bool isFirstLoad)
        {
            // Only the first load subscribes. The subscription lives in Subscriptions, so later
            // loads would otherwise add duplicate handlers.
            if (isFirstLoad)
            {
                // Each time the loaded items change, the row whose user matches the stored
                // username, ignoring case, is pushed into SelectedItem. Nothing changes when no
                // row matches.
                this.GetAndObserveCurrentPagingAvvmItems()
                    .SelectManyDisposePrevious(async (items, ct2) =>
                    {
                        string currentUsername = await this.Services().Settings.GetAndObserveSelectedConversationUsername().FirstAsync(ct2);

                        ParentedItem<InboxMessageData, InboxViewModel> item = items.FirstOrDefault(
                            i => i.Item.User.Name.Equals(currentUsername, StringComparison.OrdinalIgnoreCase));

                        if (item != null)
                        {
                            (this.SelectedItem.Value as IObserver<ParentedItem<InboxMessageData, InboxViewModel>>).OnNext(item);
                        }
                    })
                    .SubscribeUntilDisposed(
                    Subscriptions,
                    this.Log(), "Error while subscribing to Inbox Changes");
            }
        }

        /// <summary>
        /// Usernames from either source are processed for a new selection first;
        /// DeleteMessagesFromPagedCollection then removes the matching rows.
        /// </summary>
        private void RegisterInboxMessageDeletePush(out ISubject<string[]> deleteInboxMessagePushSubject, IObserver<bool> isConversationOnTopObserver)
        {
            // The subject is disposed together with the view model's subscriptions.
            Subject<string[]> deletePushSubject = new Subject<string[]>().DisposeWith(this.Subscriptions);
            deleteInboxMessagePushSubject = deletePushSubject;

            this.RegisterPushHandler(
                () => Observable.Merge(deletePushSubject, this.BusinessServices().Messages.ObserveConversationDeleted())
                    .SelectManyDisposePrevious(
                        async (recipientsOfRemovedMessages, ct) =>
                            await this.ProcessRemovedMessages(ct, recipientsOfRemovedMessages, isConversationOnTopObserver)),
                DeleteMessagesFromPagedCollection);
        }

        /// <summary>
        /// Returns its input unchanged, so the same usernames reach
        /// DeleteMessagesFromPagedCollection.
        /// </summary>
        private async Task<string[]> ProcessRemovedMessages(CancellationToken ct, string[] usernamesOfDeletedMessagesRecipients, IObserver<bool> isConversationOnTopObserver)
        {
            ParentedItem<InboxMessageData, InboxViewModel>[] currentMessages =
                await this.GetCurrentPagingAvvmItems(ct);

            // Selects the first loaded conversation whose user is not being deleted. A row with a
            // null user name is compared as an empty string.
            ParentedItem<InboxMessageData, InboxViewModel> message = currentMessages.FirstOrDefault(
                m => !usernamesOfDeletedMessagesRecipients.Contains(m.Item?.User?.Name ?? string.Empty, StringComparer.OrdinalIgnoreCase));

            // When every loaded row is being deleted, the open conversation is no longer shown on
            // top and the selection is cleared. SetSelectedUsername ignores the null, so the
            // stored username is left as it is.
            if (message == null)
            {
                isConversationOnTopObserver.OnNext(false);
                (this.SelectedItem.Value as IObserver<ParentedItem<InboxMessageData, InboxViewModel>>).OnNext(null);
            }
            else
            {
                (this.SelectedItem.Value as IObserver<ParentedItem<InboxMessageData, InboxViewModel>>).OnNext(message);
            }

            return usernamesOfDeletedMessagesRecipients;
        }

        /// <summary>
        /// Three sources feed one handler: service message events, each of which triggers a fresh
        /// incoming check; the auto refresh; and manual pushes.
        /// </summary>
        private void RegisterInboxMessageAddPush(out ISubject<ParentedItem<InboxMessageData, InboxViewModel>[]> manualIncomingInboxMessagesPushSubject)
        {
            Subject<ParentedItem<InboxMessageData, InboxViewModel>[]> manualPushSubject = new Subject<ParentedItem<InboxMessageData, InboxViewModel>[]>().DisposeWith(this.Subscriptions);
            manualIncomingInboxMessagesPushSubject = manualPushSubject;

            // Empty or null arrays are dropped, so the insert handler only runs when something
            // changed.
            this.RegisterPushHandler(
                () => Observable.Merge(
                    ObserveIncomingConversationMessages()
                        .SelectManyDisposePrevious(async (_, ct) => await this.GetIncomingInboxMessages(ct)),
                    ObserveIncomingInboxMessagesFromAutoRefresh(), 
                    manualPushSubject)
                .Where(items => items != null && items.Length != 0),
                InsertIncomingInboxMessagesIntoPagedCollection);
        }

        /// <summary>
        /// Rows are handled oldest first by recent message date, with a missing date counted as
        /// DateTimeOffset.MinValue. Each one replaces any row with the same username, ignoring
        /// case.
        /// </summary>
        private void InsertIncomingInboxMessagesIntoPagedCollection(
            ParentedItem<InboxMessageData, InboxViewModel>[] incomingInboxMessages,
            IPagedCollection<ParentedItem<InboxMessageData, InboxViewModel>> pagedCollection)
        {
            incomingInboxMessages
                .OrderBy(message => message.Item.RecentMessage?.CreateDate ?? DateTimeOffset.MinValue)
                .ForEach(
                    message =>
                        pagedCollection.RemoveExistingAndInsert(message, (currentMessage, newMessage)
                            => currentMessage.Item.User.Name.Equals(newMessage.Item.User.Name, StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>
        /// Every row whose user matches a deleted username, ignoring case, is removed.
        /// </summary>
        private void DeleteMessagesFromPagedCollection(
            string[] recipientsOfRemovedMessages,
            IPagedCollection<ParentedItem<InboxMessageData, InboxViewModel>> items)
        {
            recipientsOfRemovedMessages.ForEach(recipientOfRemovedMessage =>
                items.RemoveAll(message => message.Item.User.Name.Equals(recipientOfRemovedMessage, StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>
        /// Only the fact that a message arrived is kept; its content is discarded as Unit.
        /// </summary>
        private IObservable<Unit> ObserveIncomingConversationMessages()
        {
            return this.BusinessServices().Messages.ObserveIncomingConversationMessages().SelectUnit();
        }

        /// <summary>
        /// A tick every minute fetches incoming messages. TakeUntil ends the sequence on a manual
        /// push or an incoming message, and Repeat then resubscribes, which restarts the interval.
        /// Example: a manual refresh at 0:40 moves the next auto fetch from 1:00 to 1:40.
        /// </summary>
        private IObservable<ParentedItem<InboxMessageData, InboxViewModel>[]> ObserveIncomingInboxMessagesFromAutoRefresh()
        {
            return Observable.Repeat(Observable.Interval(IncomingInboxMessagesAutoRefreshInterval, Schedulers.Default).SelectUnit()
                    .SelectManyDisposePrevious(async (_, ct) => await this.GetIncomingInboxMessages(ct, true))
                    .TakeUntil(_manualIncomingInboxMessagesPushSubject.SelectUnit().Merge(this.ObserveIncomingConversationMessages())));
        }

        /// <summary>
        /// Any failure is logged and turned into an empty array, so the push pipelines keep
        /// running.
        /// </summary>
        private async Task<ParentedItem<InboxMessageData, InboxViewModel>[]> GetIncomingInboxMessages(CancellationToken ct, bool isAutoRefresh = false)
        {
            try
            {
                //we don't need to insert the oldest new message, we will need them on load more
                InboxMessagesData messagesData =
                    await this.BusinessServices().Messages.GetInboxMessages(ct, IncomingInboxMessagesPageSize, true);

                // The currently loaded rows are the baseline for the change check below.
                ParentedItem<InboxMessageData, InboxViewModel>[] currentMessages = await this.GetCurrentPagingAvvmItems(ct);

                ParentedItem<InboxMessageData, InboxViewModel>[] newMessages =
                    await this.GetItemsFromPage(ct, messagesData, currentMessages.Empty());

                // A fetched conversation is kept if it is not loaded, if its unread flag differs,
                // or if its recent message date differs from the loaded row. Matching is by
                // username, ignoring case.
                return newMessages.Where(messageToAdd =>
                    {
                        ParentedItem<InboxMessageData, InboxViewModel> item = currentMessages.FirstOrDefault(
                            m => messageToAdd.Item.User.Name.Equals(m.Item.User.Name, StringComparison.OrdinalIgnoreCase));

                        return item == null
                            || item.Item.HasUnread != messageToAdd.Item.HasUnread
                            || !(item.Item.RecentMessage?.CreateDate).GetValueOrDefault().Equals(messageToAdd.Item.RecentMessage?.CreateDate);
                    })
                    .ToArray();
            }
            catch (Exception exception)
            {
                this.Log().ErrorIfEnabled(() => "Error while trying to get the latest inbox messages", exception);
            }

            // Reached only after a logged exception.
            return new ParentedItem<InboxMessageData, InboxViewModel>[0];
        }

        /// <summary>
        /// Failures are logged and give an empty result.
        /// </summary>
        private async Task<ParentedItem<InboxMessageData, InboxViewModel>[]> GetDeletedInboxMessages(CancellationToken ct, bool isAutoRefresh = false)
        {
            try
            {
                ParentedItem<InboxMessageData, InboxViewModel>[] currentMessages = await this.GetCurrentPagingAvvmItems(ct);

                // Asks for as many IDs as there are loaded rows, capped at
                // DefaultMaximumInboxMessagesById. Example: 30 loaded rows request 30 IDs; 80
                // loaded rows request 50, and only the first 50 rows are compared.
                InboxMessagesData messagesData = await this.BusinessServices().Messages.GetInboxMessagesIDs(
                    ct, Math.Min(currentMessages.Length, DefaultMaximumInboxMessagesById), true);

                ParentedItem<InboxMessageData, InboxViewModel>[] items =
                    await this.GetItemsFromPage(ct, messagesData, currentMessages.Empty());

                // Any loaded conversation within the requested count that is not among the
                // fetched IDs is reported as deleted.
                return currentMessages.Take(DefaultMaximumInboxMessagesById).Except(items).ToArray();
            }
            catch (Exception exception)
            {
                this.Log().ErrorIfEnabled(() => "Error while trying to get the deleted inbox messages", exception);
            }

            return new ParentedItem<InboxMessageData, InboxViewModel>[0];
        }

        /// <summary>
        /// Nothing happens unless the confirmation dialog returns Ok.
        /// </summary>
        private async Task ConfirmAndDeleteConversation(CancellationToken ct, ParentedItem<InboxMessageData, InboxViewModel> parentedMessage, IObserver<bool> isConversationOnTopObserver)
        {
            if (await this.ShowConfirmationMessage(ct, "DeleteConversation_Caption", "DeleteConversation_Text", "DeleteConversation_OkText", "General_Cancel") == MessagingButtonResult.Ok)
            {
                string usernameOfDeletedMessageRecipient = parentedMessage.Item.User?.Name;

                // The server delete runs before the local selection changes; if it throws, the
                // list and selection stay as they are.
                await this.BusinessServices().Messages.DeletePrivateConversation(ct, usernameOfDeletedMessageRecipient);

                // Picks the first remaining conversation as the new selection. If none remains, an
                // empty username is stored.
                ParentedItem<InboxMessageData, InboxViewModel> message = (await this.GetCurrentPagingAvvmItems(ct))
                    ?.FirstOrDefault(item => !item.Item.User.Name.Equals(usernameOfDeletedMessageRecipient, StringComparison.OrdinalIgnoreCase));

                if (message == null)
                {
                    await this.Services().Settings.SetSelectedConversationUsername(ct, string.Empty);
                }
                else
                {
                    (this.SelectedItem.Value as IObserver<ParentedItem<InboxMessageData, InboxViewModel>>).OnNext(message);
                }

                // Pushing the username through the delete subject removes the row, via
                // ProcessRemovedMessages and DeleteMessagesFromPagedCollection.
                this._deleteInboxMessagePushSubject.OnNext(new[] {usernameOfDeletedMessageRecipient});
            }
        }


        //////////////////////////////////////////////////
        //  Messages UI interaction
        //////////////////////////////////////////////////

        private async Task SetSelectedUsername(CancellationToken ct, ParentedItem<InboxMessageData, InboxViewModel> item)
        {
            // A null item or an empty name leaves the stored username unchanged, so clearing
            // SelectedItem does not clear the setting.
            string username = item?.Item.User.Name;

            if (username.HasValue())
            {
                await this.Services().Settings.SetSelectedConversationUsername(ct, username);
            }
        }

        /// <summary>
        /// Unlike a plain selection, showing a conversation also raises it on top.
        /// </summary>
        private Task ShowConversation(CancellationToken ct, ParentedItem<InboxMessageData, InboxViewModel> selectedItem, IObserver<bool> isConversationOnTopObserver)
        {
            async Task Executor()
            {
                // Nothing is stored or raised for a row without a user name.
                if (selectedItem.Item.User.Name.HasValue())
                {
                    await this.Services().Settings.SetSelectedConversationUsername(ct, selectedItem.Item.User.Name);

                    //ensures that the open conversation is "on top"
                    isConversationOnTopObserver.OnNext(true);
                }
            }

            return Executor();
        }


        private Task PickUser(CancellationToken ct, IObserver<bool> isConversationOnTopObserver)
        {
            async Task Executor()
            {
                // A cancelled picker gives a null user, and then nothing changes.
                UserPickerItem user = await this.Services().Picker.Pick<UserPickerItem>(ct, parameters: null);

                string username = user?.Name;

                if (username.HasValue())
                {
                    ParentedItem<InboxMessageData, InboxViewModel>[] items = await GetCurrentPagingAvvmItems(ct);

                    // Matched with exact string equality, unlike the case-insensitive matching
                    // used elsewhere.
                    ParentedItem<InboxMessageData, InboxViewModel> item = items?.FirstOrDefault(m => m?.Item?.User.Name == username );

                    // A picked user with no loaded conversation is stored directly. An existing
                    // row is selected instead, which stores its username through
                    // SetSelectedUsername.
                    if (item == null)
                    {
                        await this.Services().Settings.SetSelectedConversationUsername(ct, username);
                    }
                    else
                    {
                        (this.SelectedItem.Value as IObserver<ParentedItem<InboxMessageData, InboxViewModel>>).OnNext(item);
                    }

                    //ensures that the open conversation is "on top"
                    isConversationOnTopObserver.OnNext(true);
                }
            }

            return Executor();
        }
    }
}
