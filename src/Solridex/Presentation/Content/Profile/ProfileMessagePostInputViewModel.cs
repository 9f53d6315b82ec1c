/*
 * Builds and sends a message from the profile page's input box. The constructor sets the text, the
 * broadcast flag and whether the viewed profile is the current user's. ExecuteContextualInputPost
 * reads these at send time and picks one of two Profile.PostPublicMessage overloads.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Contracts;
using velneNex.Umbrella;
using velneNex.Umbrella.Presentation.Light;
using Solridex.Presentation.Extensions;
using Solridex.Presentation.Pages.Comments;

namespace Solridex.Presentation.Content.Profile
{
	public class ProfileMessagePostInputViewModel : ViewModelBase, IPostableInputViewModel
	{
		/// <summary>
		/// Resolves the viewed profile's username on each post, so it follows whichever profile is
		/// shown at that moment.
		/// </summary>
		private readonly FuncAsync<string> _getCurrentProfileUsername;

		public ProfileMessagePostInputViewModel(FuncAsync<string> getCurrentProfileUsername, IObservable<bool> isCurrentUserProfileObservable)
		{
			_getCurrentProfileUsername = getCurrentProfileUsername;

			// Text starts empty, broadcast starts off, and IsCurrentUser takes its value from the
			// given observable.
			this.Build(b => b
				.Properties(pb => pb
					.Attach(ContentToPost, () => "")
					.Attach(BroadcastToFollowers, () => false)
					.Attach(IsCurrentUser, () => isCurrentUserProfileObservable)));
		}

		public IDynamicProperty<string> ContentToPost { get { return this.GetProperty<string>("ContentToPost"); } }
		private IDynamicProperty<bool> BroadcastToFollowers { get { return this.GetProperty<bool>("BroadcastToFollowers"); } }
		private IDynamicProperty<bool> IsCurrentUser { get { return this.GetProperty<bool>("IsCurrentUser"); } }
		
		public async Task<MessageData> ExecuteContextualInputPost(CancellationToken ct)
		{
			// All three values are read before branching; the target username is awaited even when
			// the own-profile branch does not use it.
			var broadcastToFollowers = await this.BroadcastToFollowers;
			var targetUsername = await _getCurrentProfileUsername(ct);
			var isCurrentUserProfile = await this.IsCurrentUser;
			// On the user's own profile the message is posted as their own and honours the
			// broadcast flag. On another profile it is addressed to that username, and the
			// broadcast flag is not passed.
			if (isCurrentUserProfile)
			{
				return await this.PostAndClearContent(ct, (innerCt, postedInput) => this.BusinessServices().Profile.PostPublicMessage(innerCt, postedInput, broadcastToFollowers));
			}

			return await this.PostAndClearContent(ct, (innerCt, postedInput) => this.BusinessServices().Profile.PostPublicMessage(innerCt, targetUsername, postedInput));
		}
	}
}
