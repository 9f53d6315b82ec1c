using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApplicationFramework.Extensions;
using velneNex.Umbrella;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Observables;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using velneNex.Umbrella.Services.Input;
using Solridex.Business.Entities;
using Solridex.Business.Extensions;
using Solridex.Presentation.Content.News;
using Solridex.Presentation.Entities;
using Solridex.Presentation.Layout;
using Solridex.Presentation.Presenters;

namespace Solridex.Presentation.Pages.News
{
    /// <summary>
    /// The view model for the news page.
    /// </summary>
    public class NewsPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NewsPageViewModel"/> class
        /// </summary>
        public NewsPageViewModel()
        {
            // The initial value comes from the navigation parameter, so a navigation that targets
            // a conversation starts with it on top.
            var isConversationOnTopSubject = new ReplayOneSubjectWithInitialValue<bool>(Schedulers.Default, async ct => IsTargetingSpecificConversation).DisposeWith(Subscriptions);

			// Starts closed (false). The inbox pushes true once a recipient is selected, because
			// the navigation parameter itself never becomes null.
			var recipientSelectionGateSubject = new ReplayOneSubject<bool>(Schedulers.Default, false).DisposeWith(Subscriptions);

            // The SerialDisposable holds at most one back button registration. Assigning a new one
            // disposes the previous one, so repeated loads do not stack handlers.
            var backButtonHandlerDisposable = new SerialDisposable().DisposeWith(Subscriptions);

            Build(b =>
                    b.Children(cb => cb
                            // We have to recreate the viewmodels everytime, because we need the 'current' parameter (recipient selected)
                            // which is set when navigating
                            .Add(Conversation, () => new ConversationViewModel(ObserveInitialRecipientSelection(recipientSelectionGateSubject), isConversationOnTopSubject))
                            .Add(Inbox, () => new InboxViewModel(recipientSelectionGateSubject, isConversationOnTopSubject, IsTargetingSpecificConversation))
                            .Add(Notifications, () => new NotificationsViewModel())
                            .Add(Feeds, () => new FeedsViewModel()))
                    .Properties(pb => pb
                            .Attach("IsBurgerMenuVisible", () => GetAndObserveIsBurgerMenuVisible(isConversationOnTopSubject))
                            .Attach(CurrentNewsItem, () => this.Services().MemorySettings.GetAndObserveLastSelectedNewsTab(), (newsTab, ct) => this.Services().MemorySettings.SetLastSelectedNewsTab(ct, newsTab))
                            .Attach(CurrentConversationMode, () => ObserveCurrentConversationMode(isConversationOnTopSubject))
                            .AttachUserCommand<NewsMode>("RefreshCurrentTabContent", (newsMode, ct) => RefreshCurrentTabContent(ct, newsMode))
                            .AttachIsCommandBarVisible())
                    .LoadedUnloaded(
                        // Set state to news page
                        (ct, firstLoad) => ResetConversationPosition(ct, isConversationOnTopSubject, backButtonHandlerDisposable),
                        // Clean back button handler
                        ct => UnloadBackButtonHandler(ct, backButtonHandlerDisposable))
                    .Loaded(
                        // Force mark as read when visible without changing tabs
                        ct => MarkNotificationsAsReadIfImmediatelyVisible(ct))
                    .Loaded(
                        // Subscribe to ForceRefreshHasMenu
                        ct => RegisterForceRefreshHasMenuChanges(ct, isConversationOnTopSubject)));
        }

        #region Subscriptions

        /// <summary>
        /// Observes the initial recipient selection from inbox. This is set as a parameter to conversation when navigating.
        /// However, this parameter never becomes null, so we have to set a flag elsewhere as soon as someone selects a recipient from inbox.
        /// This way we can reference the initial recipient as a relative parameter.
        /// </summary>
        private IObservable<bool> ObserveInitialRecipientSelection(IObservable<bool> recipientSelectionGateSubject)
        {
            // The gate only opens once a recipient is picked in the inbox. Take(1) means the
            // conversation gets a single signal and ignores later toggles of the gate.
            return recipientSelectionGateSubject.WhereTrue().Take(1);
        }

        /// <summary>
        /// Returns whether the burger menu should be visible and observes when it changes
        /// </summary>
        /// <param name="isConversationOnTopObservable">The observable containing whether the conversation is on top or not</param>
        private IObservable<bool> GetAndObserveIsBurgerMenuVisible(IObservable<bool> isConversationOnTopObservable)
        {
            // The menu always shows on a big layout. On other layouts it is hidden only while the
            // conversation is on top.
            return isConversationOnTopObservable.CombineLatest(
                this.Services().PageState.ObserveState(),
                (isConversationOnTop, pageState) => pageState.HasFlag(PageState.Big) || !isConversationOnTop);
        }

        /// <summary>
        /// Registers the force refresh has menu changes.
        /// </summary>
        private async Task RegisterForceRefreshHasMenuChanges(CancellationToken ct, IObservable<bool> isConversationOnTopObservable)
        {
            // DistinctUntilChanged fires ForceRefreshHasMenu only on real changes of the on-top
            // flag. The subscription lives until Subscriptions is disposed, so each Loaded call
            // adds another one.
            isConversationOnTopObservable.DistinctUntilChanged().Do(_ => MenuPresenterViewModel.ForceRefreshHasMenu.OnNext(Unit.Default)).SubscribeUntilDisposed(Subscriptions, this.Log(), "Error while subscribing to Conversation On Top Changes");
        }

        /// <summary>
        /// Refresh the current tab content
        /// </summary>
        private async Task RefreshCurrentTabContent(CancellationToken ct, NewsMode targetNewsMode)
        {
            switch (targetNewsMode)
            {
                case NewsMode.Notifications:
                    // The first await resolves the child view model from the dynamic property; the
                    // second awaits the refresh itself.
                    await (await Notifications.GetAwaiter()).ExecuteManualRefresh(ct);
                    break;
                case NewsMode.Inbox:
                    var conversationMode = await CurrentConversationMode.GetAwaiter();
                    // In SmallInboxVisible and Collapsed the conversation is not on screen, so
                    // only the inbox is refreshed. In the other modes the conversation is
                    // refreshed first, then the inbox.
                    if (conversationMode != ConversationDisplayMode.SmallInboxVisible && conversationMode != ConversationDisplayMode.Collapsed)
                        await (await Conversation.GetAwaiter()).ExecuteManualRefresh(ct);
                    await (await Inbox.GetAwaiter()).ExecuteManualRefresh(ct);
                    break;
                case NewsMode.News:
                    await (await Feeds.GetAwaiter()).ExecuteManualRefresh(ct);
                    break;
            }
        }

        #endregion

        #region Load

        /// <summary>
        /// Force mark as read when visible without changing tabs
        /// </summary>
        private async Task MarkNotificationsAsReadIfImmediatelyVisible(CancellationToken ct)
        {
            // Marking notifications read normally follows a tab change. When the page loads
            // already on the notifications tab, no change happens, so it is done here.
            if ((await CurrentNewsItem.GetAwaiter()) == NewsMode.Notifications)
                await (await Notifications.GetAwaiter()).MarkAllLocalNotificationsAsRead(ct, false);
        }

        /// <summary>
        /// Updates the state when the user goes to the news page.
        /// </summary>
        private async Task ResetConversationPosition(CancellationToken ct, ReplayOneSubject<bool> isConversationOnTopSubject, SerialDisposable backButtonDisposable)
        {
            // Putting false back into the subject makes ObserveCurrentConversationMode leave
            // ExplicitlyVisible, which also disables this handler.
            async Task Setup(CancellationToken ct2) => isConversationOnTopSubject.OnNext(false);

            // The handler is active only while the conversation is ExplicitlyVisible. Back then
            // clears the on-top flag instead of leaving the page.
            backButtonDisposable.Disposable = this.Services().BackButtonManager.RegisterHandler(

                BackButtonHandlerPriority.Normal,

                ObserveCurrentConversationMode(isConversationOnTopSubject).Select(mode => mode == ConversationDisplayMode.ExplicitlyVisible),

                Setup,

                await this.GetDispatcher(ct));


        }

        #endregion

        #region Unload

        /// <summary>
        /// Cleans the previous back button handler.
        /// </summary>
        private async Task UnloadBackButtonHandler(CancellationToken ct, SerialDisposable backButtonDisposable)
        {
            // Assigning null disposes the current registration, so back navigation is no longer
            // intercepted while the page is unloaded.
            backButtonDisposable.Disposable = null;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns the currently selected news tab
        /// </summary>
        private IDynamicProperty<NewsMode> CurrentNewsItem
        {
            get { return this.GetProperty<NewsMode>(); }
        }

        /// <summary>
        /// The current conversation view mode
        /// </summary>
        private IDynamicProperty<ConversationDisplayMode> CurrentConversationMode
        {
            get { return this.GetProperty<ConversationDisplayMode>(); }
        }

        /// <summary>
        /// The target conversation.  This can be null.
        /// </summary>
        private IDynamicProperty<ConversationViewModel> Conversation
        {
            get { return this.GetProperty<ConversationViewModel>(); }
        }

        /// <summary>
        /// The inbox view model
        /// </summary>
        private IDynamicProperty<InboxViewModel> Inbox
        {
            get { return this.GetProperty<InboxViewModel>(); }
        }

        /// <summary>
        /// The notifications view model
        /// </summary>
        private IDynamicProperty<NotificationsViewModel> Notifications
        {
            get { return this.GetProperty<NotificationsViewModel>(); }
        }

        /// <summary>
        /// The feeds view model
        /// </summary>
        private IDynamicProperty<FeedsViewModel> Feeds
        {
            get { return this.GetProperty<FeedsViewModel>(); }
        }

        /// <summary>
        /// Returns whether the parameters wants to target a specific conversation
        /// </summary>
        private bool IsTargetingSpecificConversation
        {
            // This is read once, when the subject is created, as its initial value. Later
            // parameter changes do not update the subject through this path.
            get { return this.GetParameter<bool>(nameof(IsTargetingSpecificConversation)); }
        }
        #endregion

        #region Conversation mode

        /// <summary>
        /// Observes the display mode of the conversation, based on the page layout, the selected tab and the selected conversation.
        /// </summary>
        private IObservable<ConversationDisplayMode> ObserveCurrentConversationMode(ReplayOneSubject<bool> isConversationOnTopSubject)
        {
            // CombineLatest emits nothing until all four sources have produced a value. StartWith
            // gives subscribers Collapsed right away in the meantime.
            return Observable
                .CombineLatest(
                    this.Services().PageState.ObserveState(),
                    CurrentNewsItem.Value,
                    isConversationOnTopSubject,
                    this.Services().Settings.GetAndObserveSelectedConversationUsername(),
                    (pageState, newsItem, isConversationOnTop, username) => GetConversationMode(isConversationOnTopSubject, pageState, newsItem, isConversationOnTop, username))
                .StartWith(ConversationDisplayMode.Collapsed);
        }

        /// <summary>
        /// Computes the display mode of the conversation. Leaving the inbox puts the conversation back under the inbox.
        /// </summary>
        [SuppressMessage("velnenex.Usage", "NV2005", Justification = "More simplified version is less readable")]
        private static ConversationDisplayMode GetConversationMode(IObserver<bool> isConversationOnTopObserver, PageState pageState, NewsMode newsItem, bool isConversationOnTop, string username)
        {
            var isInbox = newsItem == NewsMode.Inbox;

            // Leaving the inbox while the conversation is on top pushes false back into the
            // subject, so coming back to the inbox shows the inbox first. This re-emits through
            // CombineLatest and recomputes the mode with isConversationOnTop set to false.
            if (!isInbox && isConversationOnTop)
                isConversationOnTopObserver.OnNext(false);

            // Outside the inbox the pane is always collapsed. On a big layout it also stays
            // collapsed while no username is selected (null or empty), since there is nothing to
            // show beside the inbox.
            if (!isInbox || (username.IsNullOrEmpty() && pageState.HasFlag(PageState.Big)))
                return ConversationDisplayMode.Collapsed;

            // On a small layout the conversation fills the screen only when it has been put on
            // top. This is the one mode in which the back button handler acts.
            if (pageState.HasFlag(PageState.Small) && isConversationOnTop)
                return ConversationDisplayMode.ExplicitlyVisible;

            // A big layout shows the conversation beside the inbox without an explicit request.
            if (pageState.HasFlag(PageState.Big))
                return ConversationDisplayMode.ImplicitlyVisible;

            // On a small layout with the conversation not on top, only the inbox is shown.
            if (pageState.HasFlag(PageState.Small))
                return ConversationDisplayMode.SmallInboxVisible;

            // Reached only when the page state has neither the Big nor the Small flag.
            return ConversationDisplayMode.Collapsed;
        }

        #endregion
    }
}
