using JetBrains.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;
using Newtonsoft.Json.Linq;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Reactive;
using System.Reactive.Threading.Tasks;
using System.Reactive.Linq;
using Solridex.Business.Contracts;
using Solridex.Presentation.Activities;
using Solridex.Presentation.Content.Profile;
using Solridex.Business.Extensions;
using System.Diagnostics.CodeAnalysis;

namespace Solridex.Presentation.Extensions
{
	[SuppressMessage("velnenex.usage", "NV0062", Justification = "The type that is actually extended is IUserListViewModel")]
	public static class UserListViewModelExtensions
	{
		/// <summary>
		/// Opens the profile by SafeUsername, so userItem.User must not be null.
		/// </summary>
		public static async Task ShowProfileFromUserItem<T>
		(
			this T vm,
			CancellationToken ct,
			[NotNull] UserItemViewModel userItem
		)
			where T : ViewModelBase, IUserListViewModel
		{
			await vm.Activities().ShowProfile(ct, userItem.User.SafeUsername);
		}

		/// <summary>
		/// Builds tracked item view models, excluding the current user by a case-insensitive
		/// username match. If there is no current user or it has no username, no item is left
		/// out; a null userDataItems gives an empty array.
		/// </summary>
		public static async Task<UserItemViewModel[]> CreateUserItems<T>
		(
			this T vm,
			CancellationToken ct,
			UserData[] userDataItems
		)
			where T : ViewModelBase, IUserListViewModel
		{
			var currentUser = await vm.BusinessServices().Authentication.GetCurrentUser(ct);

			return userDataItems
				.Safe()
				.Where(userData =>
					currentUser?.Username == null ||
					!currentUser.Username.Equals(userData.Username, StringComparison.OrdinalIgnoreCase)
				)
				.Select(userData => vm.CreateItemViewModelTracked(() => new UserItemViewModel(userData, vm.ListType)))
				.ToArray();
		}

		/// <summary>
		/// Observes an event that should result in a refresh of the userlist
		/// </summary>
		public static IObservable<Unit> ObserveRefreshUserList<T>(this T vm)
			where T : ViewModelBase, IUserListViewModel
		{
			// Follow-state changes raised by this same list type are ignored, so a list does not
			// refresh for changes it made itself; any user change always triggers a refresh.
			return Observable.Merge(
				vm.BusinessServices()
					.Profile
					.ObserveUserFollowStateChanged()
					.Where(change => change.ChangeSource != vm.ListType)
					.SelectUnit(),
				vm.BusinessServices()
					.Profile
					.ObserveUserChanged()
			);
		}
	}
}
