using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using ApplicationFramework.Behaviors;
using velneNex.Umbrella;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using velneNex.Umbrella.Presentation.Messaging;
using velneNex.Umbrella.Services.Input;
using Solridex.Business.Extensions;
using Solridex.Presentation.Activities;
using Solridex.Presentation.Layout;

namespace Solridex.Presentation.Presenters
{
    public class MenuPresenterViewModel : ViewModelBase
    {
        /// <summary>
        /// Pushing a value forces the HasMenu page property to be read again for the current top
        /// stack.
        /// </summary>
        public static readonly ISubject<Unit> ForceRefreshHasMenu = new Subject<Unit>();

        public IDynamicProperty<bool> IsMenuOpen
        {
            get { return this.GetProperty<bool>(); }
        }

        public bool IsDebug
        {
            get { return false; }
        }

        public MenuPresenterViewModel()
        {
            Build(vmb =>
                vmb
                    .Properties(b =>
                        b.WithDefaultBehavior(DynamicPropertyBehavior.Default | DynamicPropertyBehavior.KeepAlive)
                            .AttachUserCommand("LogOut", LogOut)
                            .AttachUserCommand("ShowEditStories", ShowEditStories)
                            .Attach(CurrentRoot, GetAndObserveRootPage)
                            .Attach(Ignore, () => RootPage.Unknown)
                            .Attach("HasMenu", ObserveHasMenu)
                            .Attach("IsNotificationsMarkerVisible", ObserveIsNotificationsMarkerVisible))
                    .Loaded(CloseMenuOnBack));
        }

        private async Task LogOut(CancellationToken ct)
        {
            var logoutResult = await this.ShowConfirmationMessage(ct, "Logout_Title", "Logout_Body", "Logout_Ok", "General_Cancel");
            // Logging out proceeds only on the confirming button; cancel or dismissal returns without
            // side effects.
            if (logoutResult != MessagingButtonResult.Ok)
            {
                return;
            }

            await this.BusinessServices().Authentication.Logout(ct);

            // A tile update failure is only logged, because logout has already completed by this
            // point.
            try
            {
                await this.Services().Tiles.UpdateTiles().ToTask(ct);
            }
            catch (Exception e)
            {
                this.Log().Error("An error occurred when updating the Tiles Service", e);
            }
        }

        private async Task ShowEditStories(CancellationToken ct)
        {
            var hasCreatedStories = await this.BusinessServices().Story.GetHasCreatedStories(ct);
            // Users with no created stories go straight to a new-story editor instead of an empty
            // list.
            if (hasCreatedStories)
            {
                await this.Activities().ShowEditStories(ct);
            }
            else
            {
                await this.Activities().ShowEditStory(ct);
            }
        }

        private IDynamicProperty<RootPage> CurrentRoot
        {
            get { return this.GetProperty<RootPage>(); }
        }

        private IDynamicProperty<RootPage> Ignore
        {
            get { return this.GetProperty<RootPage>(); }
        }

        private IObservable<bool> ObserveHasMenu()
        {
            return Observable.CombineLatest(
                ObservePageState(),
                ObserveIsCurrentRootExcluded(),
                ObserveHasMenuPageProperty(),
                (pageState, rootExcluded, hasMenu) =>
                    (pageState.HasFlag(PageState.Big) && !rootExcluded) ||
                    (pageState.HasFlag(PageState.Small) && hasMenu));
        }

        private IObservable<bool> ObserveIsNotificationsMarkerVisible()
        {
            return Observable.CombineLatest(
                ObserveHasMenu(),
                ObservePageState(),
                this.BusinessServices().Notifications.GetAndObserveHasUnreadNotifications(),
                IsMenuOpen.Value,
                (hasMenu, pageState, hasUnreadNotifications, isMenuOpen) =>
                    pageState.HasFlag(PageState.Small) && hasMenu && hasUnreadNotifications && !isMenuOpen);
        }

        private IObservable<PageState> ObservePageState()
        {
            return this.Services().PageState.ObserveState();
        }

        private IObservable<bool> ObserveIsCurrentRootExcluded()
        {
            return CurrentRoot
                .Value
                .Select(root => PresentationConstants.BigPageStateMenuExcluded.Contains(root));
        }

        private IObservable<bool> ObserveHasMenuPageProperty()
        {
            return this.Services()
                .ActivitiesController
                .GetAndObserveStack()
                .Where(stack => IsTopActivityMenuPresenter(stack))
                .SelectManyDisposePrevious(stack =>
                    ForceRefreshHasMenu
                        .Select(_ => stack)
                        .StartWith(Schedulers.Default, stack))
                .SelectManyDisposePrevious((s, ct) => HasMenu(ct, s));
        }

        private bool IsTopActivityMenuPresenter(IViewActivityStack viewActivityStack)
        {
            return viewActivityStack.Actives.LastOrDefault() ?.View ?.LayoutingInfos.Presenter == "MenuPresenter";
        }

        private async Task<bool> HasMenu(CancellationToken ct, IViewActivityStack viewActivityStack)
        {
            // The dispatcher is fetched up front because the Page content and its attached HasMenu
            // property must be read on the UI thread.
            var dispatcher = await this.GetDispatcher(ct);

            var views = await Task.WhenAll(viewActivityStack
                .Actives
                .Select(t => t
                    .GetAndObserveView()
                    .FirstAsync(ct)));

            // Views still null after their first emission are dropped, as is any view whose
            // content is not a Page; an empty result gives false.
            var result = await dispatcher.Run(async (innerCt) => views
                .Trim()
                .Select(view => view.Content as Windows.UI.Xaml.Controls.Page)
                .Trim()
                .Any(page => PageProperties.GetHasMenu(page)));

            return result;
        }

        private IObservable<RootPage> GetAndObserveRootPage()
        {
            return this.Services()
                .ActivitiesController
                .GetAndObserveStack()
                .Select(stack => stack.Actives.Safe().LastOrDefault())
                .Trim()
                .Where(t => t.View?.LayoutingInfos.Presenter == "MenuPresenter")
                .DistinctUntilChanged(instance => instance.Activity.Name)
                .SelectManyDisposePrevious((instance, ct) => GetRootPage(ct, instance));
        }

        [SuppressMessage("velnenex.Usage", "NV2005", Justification = "No complexity here just a simple big switch case")]
        private async Task<RootPage> GetRootPage(CancellationToken ct, IViewActivityInstance instance)
        {
            switch (instance.Activity.Name)
            {
                case "Library":
                    return RootPage.Library;
                case "Settings":
                    return RootPage.Settings;
                case "News":
                    return RootPage.News;
                case "EditStories":
                    return RootPage.EditStories;
                case "Authentication":
                    return RootPage.Authentication;
                case "GetStarted":
                    return RootPage.GetStarted;
                case "Discover":
                    return RootPage.Discover;
                case "Profile":
                    // Profile maps to ProfileSelf or ProfileOthers depending on whether the
                    // username parameter belongs to the logged-in user.
                    return await GetRootPageForProfile(ct, instance);
                default:
                    return RootPage.Unknown;
            }
        }

        private static async Task<RootPage> GetRootPageForProfile(CancellationToken ct, IViewActivityInstance instance)
        {
            var viewModel = await instance.GetViewModel(ct);

            var username = viewModel.GetParameter<string>();

            var isCurrentUserProfile = await viewModel
                .BusinessServices()
                .Authentication
                .GetIsCurrentUser(ct, username);

            return isCurrentUserProfile ? RootPage.UserProfile : RootPage.Unknown;
        }

        private async Task CloseMenuOnBack(CancellationToken ct)
        {
            var backButtonManager = this.Services().BackButtonManager;

            const BackButtonHandlerPriority moduleHandlerPriority = default(BackButtonHandlerPriority);
            // Passes the menu-open state so the handler is only active while the menu is open.
            var nextIsMenuOpenValue = IsMenuOpen.Value.Select(isOpen => isOpen);

            async Task CloseMenu(CancellationToken ct2)
            {
                IsMenuOpen.Value.OnNext(false);
            }

            var dispatcher = await this.GetDispatcher(ct);

            // The handler is tied to Subscriptions so it is released with the view model.
            backButtonManager
                .RegisterHandler(moduleHandlerPriority, nextIsMenuOpenValue, CloseMenu, dispatcher)
                .DisposeWith(Subscriptions);
        }
    }
}
