/*
 * Drives a user profile page. It loads the shown user into the async Content value, works out
 * which username to display, and exposes commands to follow, mute, report, share, message and view
 * follow lists. GetUser reads Username, fetches the user, and on success pushes follow and mute
 * state into IsFollowing and IsMuted, so each load also refreshes those properties. Content
 * reloads when profile, follow-state or mute-state streams fire, or after network loss. Commands
 * stay disabled until Content yields a value, and child view models read the username through
 * GetCurrentProfileUsername.
 */
using Windows.Storage;
using static ApplicationFramework.Services.ContinuationService;
using velneNex.Umbrella;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using velneNex.Umbrella.Presentation.Messaging;
using velneNex.Umbrella.Presentation.Messaging.Show;
using velneNex.Umbrella.Services.Messaging;
using velneNex.Umbrella.Web.Query.Cache;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Business.Extensions;
using Solridex.Presentation.Activities;
using Solridex.Presentation.Content.Profile;
using Solridex.Presentation.Extensions;

namespace Solridex.Presentation.Pages.Profile
{
	public class ProfilePageViewModel : ViewModelBase, IFileOpenPickerContinuable
	{
		#region Properties

		/// <summary>
		/// TabIndex value at which GetAndObserveCanShowCreateReadingList can report true.
		/// </summary>
		private const int ReadingListsTabIndex = 2;

		private IDynamicProperty<int> SelectedPageIndex { get { return this.GetProperty<int> (); } }
		private IDynamicProperty<bool> IsCurrentUser { get { return this.GetProperty<bool> (); } }
		/// <summary>
		/// Nullable, but attached as a bool starting at false. GetUser overwrites it only when the
		/// ignore service returns a value.
		/// </summary>
		private IDynamicProperty<bool?> IsMuted { get { return this.GetProperty<bool?> (); } }
		private IDynamicProperty<int> TabIndex { get { return this.GetProperty<int> (); } }
		private IDynamicProperty<IAsyncValueViewModel<UserData>> Content { get { return this.GetProperty<IAsyncValueViewModel<UserData>> (); } }
		private IDynamicProperty<ChangeProfilePictureViewModel> ChangeProfilePictureViewModel { get { return this.GetProperty<ChangeProfilePictureViewModel> (); } }
		private IDynamicProperty<bool> IsFollowing { get { return this.GetProperty<bool> (); } }
		private IDynamicProperty<string> Username { get { return this.GetProperty<string> (); } }

		/// <summary>
		/// Navigation parameter. It is the displayed username whenever the page is not the
		/// signed-in user's own profile.
		/// </summary>
		private string InitialUsername { get { return this.GetParameter<string> (); } }

		#endregion

		#region Methods

		#region Public Methods

		/// <summary>
		/// File picker results go to the ChangeProfilePictureViewModel child, which is awaited
		/// first so the child exists before it is used.
		/// </summary>
		public async Task ContinueFileOpenPicker (CancellationToken ct, IReadOnlyList<StorageFile> files)
		{
			var changeProfilePictureViewModel = await ChangeProfilePictureViewModel;
			await changeProfilePictureViewModel.ContinueFileOpenPicker (ct, files);
		}

		public ProfilePageViewModel ()
		{
			// Content uses no cache, so every refresh trigger refetches from GetUser. Each command
			// passes ObserveCanExecute, so none can run before the first user value arrives.
			Build (
				b => b.Properties (pb => pb
					.AttachAvvm<UserData> (Content.Name, avvmBuilder => avvmBuilder
						.Execute (GetUser)
						.RefreshTrigger (() => this.BusinessServices ().Profile.ObserveUserChanged ())
						.RefreshTrigger (() => this.BusinessServices ().Profile.ObserveUserFollowStateChanged ().SelectUnit ())
						.RefreshTrigger (() => ObserveUserMuteStateChanged ())
						.RefreshAfterNetworkLoss ()
						.ClearOnRemove ()
						.NoCache ()
						.RefreshCachePolicy (CachePolicy.NoCache)
					)
					.Attach<string> (Username, GetAndObserveCurrentProfileUsername)
					.Attach<bool> (IsMuted, () => false, propertyBuilder => { propertyBuilder.KeepSubscriptionAlive(); })
					.Attach<bool> (IsCurrentUser, ct => this.BusinessServices ().Authentication.GetIsCurrentUser (ct, InitialUsername))
					.Attach<int> (TabIndex, () => 0)
					.Attach (IsFollowing, () => ObserveIsFollowing ().StartWith (false))
					.Attach ("CanShowCreateReadingList", GetAndObserveCanShowCreateReadingList)
					.Attach<int> (SelectedPageIndex, () => 0)
					.Attach ("IsUsernameHeaderVisible", GetAndObserveIsUsernameHeaderVisible)
					.AttachUserCommand ("ShowFollowers", ObserveCanExecute, ct => ShowFollow (ct, true))
					.AttachUserCommand ("ShowFollowing", ObserveCanExecute, ct => ShowFollow (ct, false))
					.AttachUserCommand ("ToggleFollow", ObserveCanExecute, ToggleFollow)
					.AttachUserCommand ("ShowReport", ObserveCanExecute, ShowReport)
					.AttachUserCommand ("ShowMute", ObserveCanExecute, ShowMute)
					.AttachUserCommand ("Share", ObserveCanExecute, async ct =>
					{
						// Shares whichever user value Content emits first, which is the latest
						// loaded user.
						var user = await this.Content.ObserveValues ().FirstAsync(ct);
						await this.ShareUser(ct, user);
					})
					.AttachUserCommand ("UnMute", ObserveCanExecute, ct => ToggleMute (ct, false))
					.AttachUserCommand ("ShowPrivateConversation", ObserveCanExecute, ShowPrivateConversation)
					.AttachIsCommandBarVisible ()
				)
				.Children (cb => cb
					.Add ("UserProfileAboutViewModel", () => new UserProfileAboutViewModel (
						GetCurrentProfileUsername,
						IsCurrentUser.Value.AsObservable ()
					))
					.Add ("UserProfileWorksViewModel", () => new UserProfileWorksViewModel (
						GetCurrentProfileUsername,
						IsCurrentUser.Value.AsObservable ()
					))
					.Add ("UserProfileReadingListsViewModel", () => new UserProfileReadingListsViewModel (
						GetCurrentProfileUsername,
						IsCurrentUser.Value.AsObservable ()
					))
					.Add (ChangeProfilePictureViewModel, () => new ChangeProfilePictureViewModel (
						referrer: "Profile",
						isCurrentUserProfile: IsCurrentUser.Value.AsObservable ()
					)))
			);
		}

		public IObservable<bool> GetAndObserveIsUsernameHeaderVisible ()
		{
			// True only when the second page (index 1) is selected and input is touch. For
			// example, index 1 with mouse input gives false, and index 0 with touch gives false.
			return SelectedPageIndex.Value.CombineLatest (this.Services ().UserInteraction.ObserveIsTouchInteraction (), (index, isTouch) => index == 1 && isTouch);
		}
		#endregion
		
		#region Private Methods

		private async Task<string> GetCurrentProfileUsername (CancellationToken ct)
		{
			// Takes one value of the username stream, so child view models get a snapshot rather
			// than a live feed.
			var pageUser = await Username.Value.FirstAsync(ct);
			return pageUser;
		}

		private IObservable<string> GetAndObserveCurrentProfileUsername ()
		{
			// SelectManyDisposePrevious drops the previous inner stream when IsCurrentUser
			// changes, so only one username source is active at a time.
			return IsCurrentUser.Value
				.SelectManyDisposePrevious (isCurrentUserProfile =>
				{
					if (!isCurrentUserProfile)
					{
						// Another user's profile always shows the name it was opened with, as a
						// single value.
						return Observable.Return (InitialUsername, Schedulers.Default);
					}

					// On one's own profile the name follows the signed-in user, and a null current
					// user yields a null username.
					var currentUserUsernames = this.BusinessServices ().Authentication.GetAndObserveCurrentUser ()
					                                           .Select (currentUser => currentUser?.Username);

					return currentUserUsernames;
				});
		}

		private IObservable<bool> ObserveIsFollowing ()
		{
			// Follow-state changes from anywhere in the app are narrowed to ones that target the
			// user shown here.
			var userFollowStateChanges = this.BusinessServices ().Profile.ObserveUserFollowStateChanged ()
			                                             .SelectManyDisposePrevious (async (followStateChange, ct) =>
			                                                 {
				                                                 var user = await Content.ObserveValues ().FirstAsync (ct);
				                                                 // Changes aimed at another user become null before
				                                                 // Trim, so only a matching change passes its
				                                                 // IsFollowingUser on.
				                                                 return followStateChange.IsStateChangeTargetingUser (user?.SafeUsername) ? followStateChange : null;
			                                                 })
			                                             .Trim ()
			                                             .Select(followStateChange => followStateChange.IsFollowingUser);

			return userFollowStateChanges;
		}

		private IObservable<bool> ObserveCanExecute ()
		{
			// Any emits true when Content produces its first value. StartWith(false) keeps
			// commands disabled until then.
			return Content.ObserveValues ().Any().StartWith(false);
		}

		private async Task<UserData> GetUser (CancellationToken ct)
		{
			// Username is awaited first, so a refresh always fetches the name currently shown,
			// including after the signed-in user's name changes.
			var pageUserName = await Username;
			UserData userData = await this.BusinessServices ().Profile.GetUser (ct, pageUserName);

			// Only a successful result updates follow and mute state. Null or failed data is still
			// returned to Content unchanged.
			if (userData != null && userData.IsSuccess)
			{
				IsFollowing.Value.OnNext(userData.IsFollowing);

				var isMutedResult = await this.BusinessServices ().Ignore.GetIsIgnoredByCurrentUser(ct, pageUserName);
				// Without a value from the ignore service, IsMuted keeps its previous value
				// instead of being reset.
				if (isMutedResult.HasValue)
				{
					IsMuted.Value.OnNext(isMutedResult);
				}
			}

			return userData;
		}
		
		private IObservable<bool> GetAndObserveCanShowCreateReadingList ()
		{
			// Example: own profile with TabIndex 2 gives true. Own profile with TabIndex 0, or
			// another user's profile on tab 2, gives false.
			return IsCurrentUser.Value
				.CombineLatest
				(
					TabIndex.Value.Select (index => index == ReadingListsTabIndex),
					(isCurrentUser, isReadingTab) => isCurrentUser && isReadingTab
				);
		}

		private IObservable<Unit> ObserveUserMuteStateChanged ()
		{
			// Each new user from Content replaces the mute-state subscription. A mute change then
			// refreshes Content, and GetUser updates IsMuted from it.
			return Content.ObserveValues()
				.SelectManyDisposePrevious(user =>
					this.BusinessServices ().Ignore.ObserveUserIsIgnoredStateChange(user.SafeUsername)
				)
				.SelectUnit();
		}

		#region Commands

		private async Task ShowFollow (CancellationToken ct, bool isFollowerTab)
		{
			var pageUserName = await Username;

			// The follow cache for this username is cleared before navigating to the follow
			// screen.
			await this.BusinessServices ().Profile.ClearCacheForFollow (ct, pageUserName);
			await this.Activities ().ShowFollow (ct, pageUserName, isFollowerTab);
		}

		private async Task ToggleFollow (CancellationToken ct)
		{
			var isFollowing = await IsFollowing;
			// Requests the opposite of the current follow state. The result comes back through
			// ObserveUserFollowStateChanged, which updates IsFollowing and reloads Content.
			var isFollowed = !isFollowing;

			var user = await Content.ObserveValues ().FirstAsync (ct);
			await this.BusinessServices ().Profile.ToggleFollowPeople (ct, isFollowed, user.SafeUsername);
		}

		private async Task ShowReport (CancellationToken ct)
		{
			var user = await Content.ObserveValues ().FirstAsync (ct);
			// The report flow is built from the loaded user, not just the username.
			ReportFlow flow = await this.BusinessServices ().Report.GetUserReportFlow (ct, user);
			await this.Activities ().ShowReport (ct, flow);
		}

		private async Task ShowMute(CancellationToken ct)
		{
			var user = await Content.ObserveValues ().FirstAsync (ct);
			var isMuted = await IsMuted;
			
			// An already muted user is unmuted at once with no prompt. A null or false state leads
			// to the confirmation dialog.
			if (isMuted.HasValue
				&& isMuted.Value)
			{
				await ToggleMute(ct, false);
            }
			else {
				var result = await this.Services ().AsyncMessaging.Show (
					ServiceLocator,
					caption: this.Resources ().GetString (null, "Profile_Mute_Caption"),
					text: this.Resources ().GetString (null, "Profile_Mute_Text_StringFormat").InvariantCultureFormat (user.SafeUsername),
					buttons: new MessagingButton[] {
						   new CustomMessagingButton(this.Resources ().GetString(null, "General_Cancel"), MessagingButtonResult.No, MessagingResult.Cancel),
						   new CustomMessagingButton(this.Resources ().GetString(null, "Profile_Mute_OkText"), MessagingButtonResult.Yes, MessagingResult.OK)
					   }
				).FirstAsync (ct);

				// Only the confirm button mutes. Cancel leaves the state unchanged.
				if (result == MessagingButtonResult.Yes)
				{
					await ToggleMute(ct, true);
				}
            }
		}

		private async Task ToggleMute(CancellationToken ct, bool mute)
		{
			var user = await Content.ObserveValues().FirstAsync(ct);
			// The new state reaches the page through ObserveUserMuteStateChanged rather than being
			// set here.
			await this.BusinessServices ().Ignore.ToggleIgnoreUser(ct, user.SafeUsername, mute);
		}

		async Task ShowPrivateConversation (CancellationToken ct)
		{
			// Uses Username instead of Content, so it needs no loaded user data beyond the name.
			var pageUserName = await Username;
			await this.Activities ().ShowPrivateConversation (ct, pageUserName);
		}

		#endregion 
		
		#endregion
	}
	#endregion
}
