/*
 * Lets the user search for users and pick one as a message recipient. Picking a user completes the
 * current activity's context with that user. The Users list is grouped by result type and is
 * recomputed each time, not cached. It refreshes when the search term settles on a new value.
 * Terms shorter than two characters list the users the current user follows. Longer terms query
 * the search service.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ApplicationFramework.Extensions;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Business.Extensions;
using Solridex.Presentation.Activities;
using Solridex.Presentation.Extensions;

namespace Solridex.Presentation.Pages.Messages
{
	/// <summary>
	/// User picker page.
	/// </summary>
	public class MessageRecipientPickerPageViewModel : ViewModelBase
	{
		/// <summary>
		/// Message Recipient Picker Page View Model ctor
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("velnenex.Usage", "NV0059", Justification = "Cannot override Equals for IGrouping entity")]
		public MessageRecipientPickerPageViewModel()
		{
			// SearchTerm starts as an empty string, so the first load of Users lists followed
			// users.
			Build(b => b
				.Properties(pb => pb
				.Attach("SearchTerm", () => "")
				.AttachUserCommand<UserPickerItem>("Complete", async (user, ct) => await this.GetActivity().Context.Complete(ct, user))
				.AttachAvvm<IGrouping<string, UserPickerItem>[]>("Users", ab => ab
					.Execute(ct => GetGroupedUsers(ct))
					.NoCache()
					.RefreshTrigger(ObserveSearchTermChanged))));
		}

		private IDynamicProperty<string> SearchTerm { get { return this.GetProperty<string>("SearchTerm"); } }

		/// <remarks> Skip first => No refresh at startup.</remarks>
		private IObservable<Unit> ObserveSearchTermChanged()
		{
			// Throttle emits a term only after 300 ms with no typing. DistinctUntilChanged then
			// drops a term equal to the last one emitted. For example, typing "abc" and deleting
			// back to "ab" within 300 ms brings no second refresh for "ab".
			return SearchTerm.Value.Skip(1).Throttle(TimeSpan.FromMilliseconds(300), velneNex.Umbrella.Concurrency.Schedulers.Default).DistinctUntilChanged().SelectUnit();
		}

		private async Task<IGrouping<string, UserPickerItem>[]> GetGroupedUsers(System.Threading.CancellationToken ct)
		{
			var searchTerm = await SearchTerm;

			System.Collections.Generic.IEnumerable<UserPickerItem> results;

			// For example, "" or "a" takes this branch and tags every user "following", while "ab"
			// goes to the search service.
			if (searchTerm.IsNullOrEmpty() || searchTerm.Length <= 1)
			{
				var currentUser = await this.BusinessServices().Authentication.GetCurrentUser(ct);
				var following = await this.BusinessServices().Profile.GetFollowing(ct, currentUser.Username);

				results = following.Users.Select(user => new UserPickerItem(user.Username, user.Avatar, "following", null));
			}
			else
			{
				var data = await this.BusinessServices().Search.GetUserAndFollowingSearchResults(ct, searchTerm, true);

				results = data.Select(result => new UserPickerItem(result.Label, result.Image, result.Type, result.Category));
			}

			// The sort key is a bool and true sorts first, so the "following" group leads in any
			// letter case. The sort is stable, so the other groups keep the order of their first
			// result.
			var grouped = results
				.GroupBy(result => result.Type)
				.OrderByDescending(group => group.Key.Equals("following", StringComparison.OrdinalIgnoreCase));

			return grouped.ToArray();
		}
	}
}
