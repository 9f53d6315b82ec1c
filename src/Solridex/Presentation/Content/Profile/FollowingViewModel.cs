/*
 * Shows the users that the given username follows as a paged list in the Items property. The
 * constructor wires a profile-opening command and linear paging; the overrides fetch the following
 * list from the profile service and turn each user record into an item view model.
 */
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Presentation.Extensions;

namespace Solridex.Presentation.Content.Profile
{
	public class FollowingViewModel : PagedUserListViewModel
	{
		public FollowingViewModel(string username) : base(username, UserListType.Following)
		{
			this.Build(b => b
				.Properties(pb => pb
					.AttachViewActivityCommands()
					.AttachUserCommand<UserItemViewModel>("ShowProfile", (userItem, ct) => this.ShowProfileFromUserItem(ct, userItem))
					.AttachAvvmWithLinearPaging("Items", GetPagedUsers, 1, 10, ab => ab
						.NoCache()
						.ClearOnRemove()
						.RefreshTrigger(() => this.ObserveRefreshUserList())
						.RefreshAfterNetworkLoss())));
		}

		/// <summary>
		/// Asks the profile service for the accounts that Username follows.
		/// </summary>
		protected override async Task<UsersData> GetUsers(CancellationToken ct)
		{
			return await this.BusinessServices().Profile.GetFollowing(ct, this.Username);
		}

		protected override async Task<UserItemViewModel[]> CreateUserItemViewModels(CancellationToken ct, UserData[] users)
		{
			return await this.CreateUserItems(ct, users);
		}
	}
}
